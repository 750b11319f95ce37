/*
 * Holds profile form data; validation requires first and last name, while phone, email and the
 * initial letter carry no attributes.
 */
using Client.ViewModels.Identity;
using System.ComponentModel.DataAnnotations;

namespace Client.ViewModels.Identity
{
	public class ProfileViewModel
	{
		[Required]
		public string FirstName { get; set; }
		[Required]
		public string LastName { get; set; }
		public string PhoneNumber { get; set; }
		public string Email { get; set; }
		public char FirstLetterOfName { get; set; }
	}
}
