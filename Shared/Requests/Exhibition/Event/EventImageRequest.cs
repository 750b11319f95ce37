/*
 * Wraps one image name in the lowercase property fileName.
 */
namespace Shared.Requests.Exhibition.Event
{
    public class EventImageRequest
    {
        public string fileName { get; set; }
    }
}
