/*
 * Admin push-notification routes: one fixed send path and a list builder with page and size.
 */
namespace Presentation.Client.Infrastructure.Routes;

public class PushNotificationEndpoint
{
	public static string Send = $"{Url.CoreApi}/v1/fa/Admin/PushNotification/Send";

	public static string GetAll(int? page, int? size) =>
		$"{Url.CoreApi}/v1/fa/Admin/PushNotification/List?page={page}&size={size}";
}
