/*
 * Executive model: Logo and both names are [Required], WebAddress is optional, and Id defaults to
 * 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Shared.Requests.Exhibition.Executive
{
    public class ExecutiveRequest
    {
        [Required]
        public string Logo { get; set; }
        [Required]
        public string Name_Fa { get; set; }
        [Required]
        public string Name_En { get; set; }
        public string WebAddress { get; set; }
        public int Id { get; set; }
    }
}
