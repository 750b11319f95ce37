/*
 * Outcome of one file upload: success flag, picked and stored names, URL and error code.
 */
namespace Presentation.Client.Components.FormInputs
{
    public class UploadResult
    {
        public bool Uploaded { get; set; }
        public string FileName { get; set; }
        public string StoredFileName { get; set; }
        public string Url { get; set; }
        public int ErrorCode { get; set; }
    }
}
