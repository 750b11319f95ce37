using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace Presentation.Client.Components.FormInputs
{
    /// <summary>
    /// An image upload for a bound field. The cropping library is not served here, so the image
    /// is uploaded as it is picked.
    /// </summary>
    public class InputFileUploadWithCrop : InputFileUpload
    {
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
    }
}
