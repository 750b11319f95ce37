/*
 * Renders a file picker in which a label styled as a button opens a hidden InputFile. Chosen files
 * are checked against an extension list and posted as multipart form data to UploadLink, and the
 * server's JSON results drive what is displayed. The uploadResults list is the shared state:
 * OnInitialized seeds it from the bound Value, OnInputFileChange drops failed entries and appends
 * new ones, FileDelete removes entries, and OnAfterRenderAsync empties it when the parent clears
 * Value. The bound value moves through Value and ValueChanged, and the shouldRender flag lets
 * handlers suppress renders while they work.
 */
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Shared.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Payment;
using Shared.Resources.Exhibition;
using Shared.Wrapper;

namespace Presentation.Client.Components.FormInputs
{
    [Authorize]
    public class InputFileUpload : ComponentBase
    {
        /// <summary>
        /// Ends with a slash so relative server paths held in FileName, Url or StoredFileName can
        /// be appended directly; it also starts the default UploadLink.
        /// </summary>
        private static readonly string ApiBaseUrl = Presentation.Client.Infrastructure.Routes.Url.CoreApi + "/";

        [Inject] private ILogger<InputFileUpload> Logger { get; set; }
        [Inject] private HttpClient Http { get; set; }
        [Inject] private IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
        [Inject] private IPaymentManager _paymentManager { get; set; }
        [Inject] private IBoothManager _boothManager { get; set; }

        [Inject] private IFormManager _formManager { get; set; }

        [Inject] private IUserManager _userManager { get; set; }

        [Inject] private IRoleManager _roleManager { get; set; }

        [Inject] private PreferenceManager _preferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }

        [Inject] private IAuthorizationService _authorizationService { get; set; }

        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }

        [Inject] private IAccountManager _accountManager { get; set; }

        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }

        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        private List<File> files = new List<File>();
        /// <summary>
        /// Holds both successes (Uploaded true) and refusals (an ErrorCode with Uploaded false);
        /// matched to files by FileName throughout.
        /// </summary>
        private List<UploadResult> uploadResults = new List<UploadResult>();
        /// <summary>
        /// True only while a selection is being processed; BuildRenderTree shows the spinner line
        /// from it.
        /// </summary>
        private bool uploading;
        /// <summary>
        /// Passed to GetMultipleFiles, which throws when more files than this are selected, so such
        /// a selection ends in the outer catch of OnInputFileChange.
        /// </summary>
        private int maxAllowedFiles = 3;
        /// <summary>
        /// Returned by ShouldRender; handlers set it false to skip renders requested while they are
        /// mid-way and restore it before their final render.
        /// </summary>
        private bool shouldRender = true;

        [Parameter] public bool Multiple { get; set; }

        /// <summary>
        /// Entries are compared with Path.GetExtension output, which keeps the leading dot, so
        /// ".pdf" matches a PDF file while "pdf" never does.
        /// </summary>
        [Parameter] public string PermittedExtensions { get; set; }

        /// <summary>
        /// Shared by the label's for attribute and the InputFile id, which is how clicking the
        /// label opens the hidden picker.
        /// </summary>
        [Parameter] public string ID { get; set; }

        /// <summary>
        /// Stays null when PermittedExtensions is blank, and a null or empty list turns the
        /// extension check off.
        /// </summary>
        private List<string> permittedExtensions { get; set; }

        /// <summary>
        /// Two-way bound with ValueChanged; holds a seeded file name or the Url of the first server
        /// result.
        /// </summary>
        [Parameter] public string Value { get; set; }

        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        [Parameter] public string UploadLink { get; set; } = ApiBaseUrl + "v1/fa/Upload";

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can match frames between renders;
        /// they must stay constant per call site.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // In single mode the select button hides once exactly one upload succeeded; with zero
            // successes, or only a refusal listed, it shows again.
            if (Multiple || uploadResults.Where(r => r.Uploaded).Count() != 1)
            {
                builder.OpenElement(0, "label");
                builder.AddAttribute(1, "for", ID);
                builder.AddAttribute(2, "class", "btn btn-warning");
                builder.AddContent(3, CMSLoc["Select File"].Value);
                builder.AddMarkupContent(4, " &nbsp;\r\n");
                if (PermittedExtensions != null)
                {
                    builder.OpenElement(5, "span");
                    builder.AddAttribute(6, "dir", "ltr");
                    builder.AddContent(7, " (");
                    // For example "a,b" is shown as "(a , b)" next to the button.
                    builder.AddContent(8, PermittedExtensions.Replace(",", " , "));
                    builder.AddContent(9, ")");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            // Hidden with display:none; users reach it only through the label above.
            builder.OpenComponent<InputFile>(10);
            builder.AddAttribute(11, "id", ID);
            builder.AddAttribute(12, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChange));
            builder.AddAttribute(13, "style", "display:none;");
            builder.AddMultipleAttributes(14, CheckMultipleAttr());
            builder.CloseComponent();

            if (uploading)
            {
                builder.OpenElement(15, "p");
                builder.AddMarkupContent(16, "<i class=\"fa fa-spinner fa-spin \"></i> ");
                builder.AddContent(17, CMSLoc["Uploading"].Value);
                builder.AddContent(18, " ...");
                builder.CloseElement();
            }

            if (uploadResults.Count > 0)
            {
                int shown = 0;
                foreach (var file in uploadResults)
                {
                    // Only the first entry of uploadResults is drawn; returning is harmless
                    // because this loop is the last output and its element is already closed.
                    if (shown == 1)
                    {
                        return;
                    }
                    shown++;

                    // A name such as "Report.JPG" gives "jpg", which picks the preview branch and
                    // the format icon path.
                    var format = Path.GetExtension(file.FileName).ToLowerInvariant().Replace(".", "");

                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "style", "max-width:300px");

                    // Looks the entry up again by name, so an earlier entry with the same FileName
                    // decides what is drawn.
                    if (FileUpload(uploadResults, file.FileName, Logger, out var result))
                    {
                        // Both previews below are tried; any whose URL fails to load is hidden by
                        // its onerror handler.
                        if (format == "png" || format == "jpg" || format == "jpeg" || format == "svg" || format == "gif")
                        {
                            if (!string.IsNullOrWhiteSpace(file.FileName))
                            {
                                builder.OpenElement(21, "div");
                                builder.AddAttribute(22, "class", "row");
                                builder.OpenElement(23, "div");
                                builder.AddAttribute(24, "class", "col-md-12");
                                builder.OpenElement(25, "img");
                                builder.AddAttribute(26, "src", ApiBaseUrl + file.FileName);
                                builder.AddAttribute(27, "class", "img-thumbnail img-responsive");
                                builder.AddAttribute(28, "alt", "...");
                                builder.AddAttribute(29, "style", "width:100%;");
                                builder.AddAttribute(30, "onerror", "this.style.display = 'none'");
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }

                            // Server results carry a Url, while seeded entries hold the path only
                            // in FileName, which is why two previews exist.
                            if (!string.IsNullOrWhiteSpace(result.Url))
                            {
                                builder.OpenElement(31, "div");
                                builder.AddAttribute(32, "class", "row");
                                builder.OpenElement(33, "div");
                                builder.AddAttribute(34, "class", "col-md-12");
                                builder.OpenElement(35, "img");
                                builder.AddAttribute(36, "src", ApiBaseUrl + result.Url);
                                builder.AddAttribute(37, "class", "img-thumbnail img-responsive");
                                builder.AddAttribute(38, "alt", "...");
                                builder.AddAttribute(39, "style", "width:100%;");
                                builder.AddAttribute(40, "onerror", "this.style.display = 'none'");
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }

                        builder.OpenElement(41, "div");
                        builder.AddAttribute(42, "class", "row mt-3");

                        builder.OpenElement(43, "div");
                        builder.AddAttribute(44, "class", "col-md-2 text-lan-align");
                        builder.OpenElement(45, "img");
                        // For "pdf" this requests /images/fileformats/pdf.png; a missing icon
                        // hides itself.
                        builder.AddAttribute(46, "src", "/images/fileformats/" + format + ".png");
                        builder.AddAttribute(47, "width", "40");
                        builder.AddAttribute(48, "style", "position: relative;top: -4px;");
                        builder.AddAttribute(49, "onerror", "this.style.display = 'none'");
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.AddMarkupContent(50, "\r\n\t\t\t\t\t");

                        builder.OpenElement(51, "div");
                        builder.AddAttribute(52, "class", "col-md-6 text-lan-align");
                        builder.AddAttribute(53, "dir", "ltr");
                        builder.AddAttribute(54, "style", "line-height: 35px;overflow: hidden;text-overflow: ellipsis;font-weight: bold;white-space: nowrap;font-size: 10pt;");
                        builder.AddContent(55, file.FileName);
                        builder.CloseElement();

                        builder.AddMarkupContent(56, "\r\n\t\t\t\t\t");

                        builder.OpenElement(57, "div");
                        builder.AddAttribute(58, "class", "col-md-4 text-lan-desc-align");
                        builder.OpenElement(59, "button");
                        builder.AddAttribute(60, "class", "btn btn-danger");
                        builder.AddAttribute(61, "type", "button");
                        // The lambda captures this iteration's file and result, so the button
                        // removes the entry that was drawn.
                        builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => FileDelete(file.FileName, result.StoredFileName)));
                        builder.AddContent(63, CMSLoc["Remove"].Value);
                        builder.CloseElement();
                        builder.AddMarkupContent(64, "\r\n\t\t\t\t\t\t");
                        builder.OpenElement(65, "a");
                        builder.AddAttribute(66, "class", "btn btn-success");
                        // Download points at StoredFileName; seeded entries set it to Value.
                        builder.AddAttribute(67, "href", ApiBaseUrl + result.StoredFileName);
                        builder.AddAttribute(68, "target", "_blank");
                        builder.AddContent(69, CMSLoc["Download"].Value);
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(70, "div");
                        builder.AddAttribute(71, "class", "alert alert-danger");
                        // Only codes 1 to 5 get a message here; any other code leaves the box
                        // without text.
                        switch (result.ErrorCode)
                        {
                            case 1:
                                builder.AddContent(72, CMSLoc["File length is 0"].Value);
                                break;
                            case 2:
                                builder.AddContent(73, CMSLoc["File size above allowed value"].Value);
                                break;
                            case 3:
                                builder.AddContent(74, CMSLoc["There was a problem uploading the file"].Value);
                                break;
                            case 4:
                                builder.AddContent(75, CMSLoc["Request exceeded the allowed count of files"].Value);
                                break;
                            case 5:
                                builder.AddContent(76, CMSLoc["Please use permissible formats"].Value);
                                break;
                        }
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                }
            }
        }

        /// <summary>
        /// Runs once, so later changes to Value or PermittedExtensions are not re-read here. The
        /// seed uses Value for both names, so FileUpload finds it as uploaded and FileDelete can
        /// match it against Value.
        /// </summary>
        protected override void OnInitialized()
        {
            if (!string.IsNullOrWhiteSpace(Value))
            {
                uploadResults.Add(new UploadResult
                {
                    FileName = Value,
                    StoredFileName = Value,
                    Uploaded = true
                });
            }

            if (!string.IsNullOrWhiteSpace(PermittedExtensions))
            {
                if (permittedExtensions == null)
                {
                    permittedExtensions = new List<string>();
                }
                var extensions = PermittedExtensions.Split(',');
                foreach (var extension in extensions)
                {
                    // For example " .PDF, .Jpg" becomes [".pdf", ".jpg"].
                    permittedExtensions.Add(extension.Trim().ToLower());
                }
            }
        }

       

        /// <summary>
        /// An empty dictionary adds no attributes, so the picker accepts one file unless Multiple
        /// is set.
        /// </summary>
        private Dictionary<string, object> CheckMultipleAttr()
        {
            var result = new Dictionary<string, object>();

            if (Multiple)
            {
                result.Add("multiple", "multiple");
            }

            return result;
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Runs from the Remove button. Rendering is paused while the parent reacts to ValueChanged
        /// and is resumed before the handler ends, so the event's own re-render shows the list
        /// without the removed entry.
        /// </summary>
        private async Task FileDelete(string fileName, string storedFileName)
        {
            shouldRender = false;

            // Removes only the first entry with that name.
            var file = uploadResults.Where(r => r.FileName == fileName).FirstOrDefault();
            if (file != null)
            {
                uploadResults.Remove(file);
            }
            // Value may hold either the seeded file name or a server Url, so both are checked
            // before the parent is told the value is gone.
            if (Value == fileName || (file?.Url != null && Value == file.Url))
            {
                await ValueChanged.InvokeAsync(null);
            }

            shouldRender = true;
        }

        /// <summary>
        /// When the parent clears Value after an upload, all results are dropped so the component
        /// resets; a refused file's message stays. StateHasChanged runs only if there was something
        /// to clear, which stops a render loop.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (string.IsNullOrWhiteSpace(Value) && uploadResults.Any(r => r.Uploaded))
            {
                uploadResults = new List<UploadResult>();
                StateHasChanged();
            }
        }

        private async Task OnInputFileChange(InputFileChangeEventArgs e)
        {
            // Earlier refusals are dropped so old error messages do not stay beside a new attempt;
            // successful entries are kept.
            var removeFile = uploadResults.Where(r => r.Uploaded == false).ToList();

            foreach (var f in removeFile)
            {
                uploadResults.Remove(f);
            }

            uploading = true;
            // The order matters: the render is requested while shouldRender is still true so the
            // spinner paints, and only then are further renders blocked.
            StateHasChanged();
            shouldRender = false;

            // 1024 * 1024 * 150 = 157,286,400 bytes, the largest stream each file may open.
            long maxFileSize = 1024 * 1024 * 150;

            bool haveFile = false;

            var content = new MultipartFormDataContent();

            try
            {
                foreach (var file in e.GetMultipleFiles(maxAllowedFiles))
                {
                    // Files whose name already has an entry are skipped; two entries with one name
                    // would make SingleOrDefault throw into the outer catch.
                    var uploadResult = uploadResults.SingleOrDefault(
                        f => f.FileName == file.Name);


                    if (uploadResult == null)
                    {
                        try
                        {
                            if (permittedExtensions != null && permittedExtensions.Count > 0)
                            {
                                var ext = Path.GetExtension(file.Name).ToLowerInvariant();
                                // ext keeps the dot, so "Scan.PNG" gives ".png" to compare with
                                // the parsed list.
                                if (!permittedExtensions.Any(r => r == ext))
                                {
                                    Logger.LogInformation(
                                    "Please use permissible extensions",
                                        file.Name);

                                    uploadResults.Add(new UploadResult
                                    {
                                        FileName = file.Name,
                                        ErrorCode = 5,
                                        Uploaded = false
                                    });
                                    shouldRender = true;
                                    uploading = false;
                                    StateHasChanged();
                                    // Returning abandons the whole selection: files already added
                                    // to content are not posted, and the finally block still
                                    // disposes content.
                                    return;
                                }
                            }

                            // OpenReadStream throws for a file above maxFileSize, and the catch
                            // below records that as code 6.
                            var fileContent =
                                new StreamContent(file.OpenReadStream(maxFileSize));

                            fileContent.Headers.ContentType =
                                new MediaTypeHeaderValue(file.ContentType);

                            files.Add(new File()
                            {
                                Name = file.Name
                            });

                            // Every file goes under the same form field name, with its own file
                            // name in the part header.
                            content.Add(
                                content: fileContent,
                                name: "\"files\"",
                                fileName: file.Name);

                            haveFile = true;
                        }
                        catch (Exception ex)
                        {
                            // A failure here marks only this file with code 6; the loop continues
                            // with the rest.
                            Logger.LogInformation(
                                "{FileName} not uploaded (Err: 6): {Message}",
                                file.Name, ex.Message);

                            uploadResults.Add(new UploadResult
                            {
                                FileName = file.Name,
                                ErrorCode = 6,
                                Uploaded = false
                            });
                        }
                    }
                }

                // When nothing was queued, no request is made and only the flags are reset.
                if (haveFile)
                {
                    var response = await Http.PostAsync(UploadLink, content);

                    var newUploadResults =
                        await response.Content.ReadFromJsonAsync<IList<UploadResult>>();

                    // New server results are appended after existing ones, and the bound value
                    // becomes the Url of the first entry the server returned.
                    uploadResults = uploadResults.Concat(newUploadResults).ToList();
                    // An empty response list makes First throw, which the outer catch logs before
                    // the flags are reset.
                    await ValueChanged.InvokeAsync(newUploadResults.First().Url);
                }

                shouldRender = true;
                uploading = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Covers errors from GetMultipleFiles, the post and JSON reading; the failed
                // selection leaves no entry, only the log line.
                Logger.LogInformation(
                    "Upload not completed: {Message}",
                    ex.Message);

                shouldRender = true;
                uploading = false;
                StateHasChanged();
            }
            finally
            {
                // Disposing the multipart content also disposes the file stream parts added to it.
                content?.Dispose();
            }
        }

        /// <summary>
        /// Returns whether the first entry named fileName was uploaded. When no entry matches,
        /// result receives a new refusal with code 5 so the caller still has an ErrorCode to show.
        /// </summary>
        private static bool FileUpload(IList<UploadResult> uploadResults, string fileName, ILogger<InputFileUpload> logger,
            out UploadResult result)
        {
            result =
                uploadResults.Where(
                    f => f.FileName == fileName).FirstOrDefault();

            if (result == null)
            {
                logger.LogInformation(
                    "{FileName} not uploaded (Err: 5)",
                    fileName);

                // Uploaded keeps its default false, so this path always returns false.
                result = new UploadResult
                {
                    ErrorCode = 5
                };
            }

            return result.Uploaded;
        }

        private class File
        {
            public string Name { get; set; }
        }
    }
}
