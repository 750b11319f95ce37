/*
 * Renders and submits the admin page that creates a form input or edits an existing one, chosen by
 * whether the route supplies an integer Id. With an Id, OnParametersSetAsync fetches the record
 * through the form manager, maps it into a FormInputRequest and records whether the load failed;
 * without one, the model is reset to a fresh request. BuildRenderTree binds every field of that
 * model to text, number and select inputs inside an EditForm, so edits land directly on the
 * request object. A valid submit reaches SubmitForm, which calls the edit or add endpoint, then
 * either navigates to the list page or stores the error title that the render shows as an alert.
 * The requesting, requestStatus and requestFailedError fields carry that state between the methods
 * and the render.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Presentation.Client.Infrastructure.Mappings;
using Shared.Requests.Exhibition.Form;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.Extensions.Localization;
using Shared.Responses.Exhibition.Form;
using Microsoft.AspNetCore.Components.Forms;

namespace Presentation.Client.Pages.Admin.FormInput
{
	/// <summary>
	/// Both routes reach this one component. The create route leaves Id null, and the edit route
	/// matches only when the segment parses as an int, so a non-numeric id matches neither route.
	/// </summary>
	[Authorize]
	[Route("/forminput/create")]
	[Route("/forminput/edit/{Id:int}")]
	public class AddEdit : ComponentBase
	{
		/// <summary>
		/// True from the start of SubmitForm until the add or edit call returns. The render uses it
		/// only to add the btn-pulse class to the submit button.
		/// </summary>
		private bool requesting;
		/// <summary>
		/// Outcome of the last load or submit: set to 1 after a successful add or edit and to 2
		/// after any failed call. The render checks only for 2, so the default 0 and the value 1
		/// both show no alert.
		/// </summary>
		private int requestStatus;
		/// <summary>
		/// Title of the failed result, shown in the alert. It is written only together with
		/// requestStatus = 2.
		/// </summary>
		private string requestFailedError;

		/// <summary>
		/// Builds the page on each render: an optional error alert, then a card whose header picks
		/// a create or edit title and whose body holds the EditForm. The integer passed with every
		/// builder call is a sequence number that Blazor's diff uses to match frames between
		/// renders. Each one must therefore stay a fixed literal unique to its position; reusing or
		/// reordering them breaks the diff.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// Only the error state draws the alert. Success navigates away, so status 1 has no
			// markup here.
			if (requestStatus == 2)  // Request was made and an error occured
			{
				__builder.OpenElement(0, "div");
				__builder.AddAttribute(1, "class", "alert alert-danger");
				__builder.AddContent(2, requestFailedError);
				__builder.CloseElement();
			}
			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "card card-xl-stretch mb-xl-8");
			__builder.OpenElement(5, "div");
			__builder.AddAttribute(6, "class", "card-header ");
			// The header follows the route alone: no Id gives the create title and any Id gives
			// the edit title, even while the record is still loading or after it failed to load.
			if (!Id.HasValue)
				__builder.AddContent(7, CMSLoc["CreateTitle"]);
			else
				__builder.AddContent(8, CMSLoc["EditTitle"]);
			__builder.CloseElement();
			__builder.AddMarkupContent(9, "\r\n	");
			__builder.OpenElement(10, "div");
			__builder.AddAttribute(11, "class", "card-body");
			// EditForm is given the model rather than an EditContext. When request is replaced
			// with a new object, EditForm builds a fresh EditContext, so validation messages tied
			// to the previous model are dropped.
			__builder.OpenComponent<EditForm>(12);
			__builder.AddAttribute(13, "Model", RuntimeHelpers.TypeCheck<object>(request));
			// OnValidSubmit fires only after DataAnnotationsValidator reports no errors on
			// request. An invalid submit shows messages and never reaches SubmitForm.
			__builder.AddAttribute(14, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, SubmitForm));
			// The child content is a lambda that reads the request field when it runs, so each
			// render binds to whatever object request currently points at.
			__builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)((Microsoft.AspNetCore.Components.Forms.EditContext context) => (__builder2) => {
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(16);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(17, "\r\n			");
				__builder2.OpenElement(18, "div");
				__builder2.AddAttribute(19, "class", "form-group");
				__builder2.OpenElement(20, "label");
				__builder2.AddAttribute(21, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(22, NameLoc["Name_Fa"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(23, "\r\n				");
				// Each text field follows the same pattern. Value supplies the current property,
				// ValueChanged writes the user's text back into request and re-renders this
				// component, and ValueExpression names the property so validation can attach
				// messages to it.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(24);
				__builder2.AddAttribute(25, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(26, "type", "text");
				__builder2.AddAttribute(27, "autocomplete", "off");
				__builder2.AddAttribute(28, "Value", RuntimeHelpers.TypeCheck<string>(request.Name_Fa));
				__builder2.AddAttribute(29, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.Name_Fa = __value, request.Name_Fa)));
				__builder2.AddAttribute(30, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.Name_Fa));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(31, "\r\n				");
				// ValidationMessage must be given the same property expression as the
				// ValueExpression above it; otherwise that field's errors appear nowhere.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(32);
				__builder2.AddAttribute(33, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.Name_Fa));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(34, "\r\n			");
				__builder2.OpenElement(35, "div");
				__builder2.AddAttribute(36, "class", "form-group");
				__builder2.OpenElement(37, "label");
				__builder2.AddAttribute(38, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(39, NameLoc["Name_En"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(40, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(41);
				__builder2.AddAttribute(42, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(43, "type", "text");
				__builder2.AddAttribute(44, "autocomplete", "off");
				__builder2.AddAttribute(45, "Value", RuntimeHelpers.TypeCheck<string>(request.Name_En));
				__builder2.AddAttribute(46, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.Name_En = __value, request.Name_En)));
				__builder2.AddAttribute(47, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.Name_En));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(48, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(49);
				__builder2.AddAttribute(50, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.Name_En));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(51, "\r\n\r\n			");
				__builder2.OpenElement(52, "div");
				__builder2.AddAttribute(53, "class", "form-group");
				__builder2.OpenElement(54, "label");
				__builder2.AddAttribute(55, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(56, NameLoc["DefaultValueFa"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(57, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(58);
				__builder2.AddAttribute(59, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(60, "type", "text");
				__builder2.AddAttribute(61, "autocomplete", "off");
				__builder2.AddAttribute(62, "Value", RuntimeHelpers.TypeCheck<string>(request.DefaultValueFa));
				__builder2.AddAttribute(63, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.DefaultValueFa = __value, request.DefaultValueFa)));
				__builder2.AddAttribute(64, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.DefaultValueFa));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(65, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(66);
				__builder2.AddAttribute(67, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.DefaultValueFa));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(68, "\r\n			");
				__builder2.OpenElement(69, "div");
				__builder2.AddAttribute(70, "class", "form-group");
				__builder2.OpenElement(71, "label");
				__builder2.AddAttribute(72, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(73, NameLoc["DefaultValueEn"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(74, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(75);
				__builder2.AddAttribute(76, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(77, "type", "text");
				__builder2.AddAttribute(78, "autocomplete", "off");
				__builder2.AddAttribute(79, "Value", RuntimeHelpers.TypeCheck<string>(request.DefaultValueEn));
				__builder2.AddAttribute(80, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.DefaultValueEn = __value, request.DefaultValueEn)));
				__builder2.AddAttribute(81, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.DefaultValueEn));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(82, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(83);
				__builder2.AddAttribute(84, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.DefaultValueEn));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(85, "\r\n			");
				__builder2.OpenElement(86, "div");
				__builder2.AddAttribute(87, "class", "form-group");
				__builder2.OpenElement(88, "label");
				__builder2.AddAttribute(89, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(90, NameLoc["PossibleValuesEn"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(91, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(92);
				__builder2.AddAttribute(93, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(94, "type", "text");
				__builder2.AddAttribute(95, "autocomplete", "off");
				__builder2.AddAttribute(96, "Value", RuntimeHelpers.TypeCheck<string>(request.PossibleValuesEn));
				__builder2.AddAttribute(97, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.PossibleValuesEn = __value, request.PossibleValuesEn)));
				__builder2.AddAttribute(98, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.PossibleValuesEn));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(99, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(100);
				__builder2.AddAttribute(101, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.PossibleValuesEn));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(102, "\r\n			");
				__builder2.OpenElement(103, "div");
				__builder2.AddAttribute(104, "class", "form-group");
				__builder2.OpenElement(105, "label");
				__builder2.AddAttribute(106, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(107, NameLoc["PossibleValuesFa"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(108, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(109);
				__builder2.AddAttribute(110, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(111, "type", "text");
				__builder2.AddAttribute(112, "autocomplete", "off");
				__builder2.AddAttribute(113, "Value", RuntimeHelpers.TypeCheck<string>(request.PossibleValuesFa));
				__builder2.AddAttribute(114, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.PossibleValuesFa = __value, request.PossibleValuesFa)));
				__builder2.AddAttribute(115, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.PossibleValuesFa));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(116, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<string>>(117);
				__builder2.AddAttribute(118, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => request.PossibleValuesFa));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(119, "\r\n			");
				__builder2.OpenElement(120, "div");
				__builder2.AddAttribute(121, "class", "form-group");
				__builder2.OpenElement(122, "label");
				__builder2.AddAttribute(123, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(124, NameLoc["Priority"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(125, "\r\n				");
				// Priority is a nullable int, so clearing the box stores null rather than zero.
				// Text that does not parse as a number is reported by the input as a parse error
				// and leaves the model's value unchanged.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputNumber<int?>>(126);
				__builder2.AddAttribute(127, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(128, "type", "text");
				__builder2.AddAttribute(129, "autocomplete", "off");
				__builder2.AddAttribute(130, "Value", RuntimeHelpers.TypeCheck<int?>(request.Priority));
				__builder2.AddAttribute(131, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.Priority = __value, request.Priority)));
				__builder2.AddAttribute(132, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.Priority));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(133, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<int?>>(134);
				__builder2.AddAttribute(135, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.Priority));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(136, "\r\n			");
				__builder2.OpenElement(137, "div");
				__builder2.AddAttribute(138, "class", "form-group");
				__builder2.OpenElement(139, "label");
				__builder2.AddAttribute(140, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(141, NameLoc["ForEn"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(142, "\r\n				");
				// ForEn is bound as a nullable int: the blank first option maps to null and the
				// others to 0, 1 or 2.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputSelect<int?>>(143);
				__builder2.AddAttribute(144, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(145, "Value", RuntimeHelpers.TypeCheck<int?>(request.ForEn));
				__builder2.AddAttribute(146, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.ForEn = __value, request.ForEn)));
				__builder2.AddAttribute(147, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.ForEn));
				__builder2.AddAttribute(148, "ChildContent", (RenderFragment)((__builder3) => {
					// The options are static markup, so their labels come from this literal text
					// and not from NameLoc or CMSLoc. The selected value attribute is parsed
					// straight into ForEn, so changing a value changes what is stored.
					__builder3.AddMarkupContent(149, "<option></option>\r\n					");
					__builder3.AddMarkupContent(150, "<option value=\"0\">خیر</option>\r\n					");
					__builder3.AddMarkupContent(151, "<option value=\"1\"> برای فرم انگلیسی هم هست</option>\r\n					");
					__builder3.AddMarkupContent(152, "<option value=\"2\">فقط برای فرم انگلیسی هست</option>");
				}));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(153, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<int?>>(154);
				__builder2.AddAttribute(155, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.ForEn));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(156, "\r\n			");
				__builder2.OpenElement(157, "div");
				__builder2.AddAttribute(158, "class", "form-group");
				__builder2.OpenElement(159, "label");
				__builder2.AddAttribute(160, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(161, NameLoc["TypeId"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(162, "\r\n				");
				// TypeId uses the same nullable binding, with a blank option for null followed by
				// options valued 1 to 25. The number in the selected value attribute is what gets
				// sent, so moving a label without its value changes the stored type.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputSelect<int?>>(163);
				__builder2.AddAttribute(164, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(165, "Value", RuntimeHelpers.TypeCheck<int?>(request.TypeId));
				__builder2.AddAttribute(166, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.TypeId = __value, request.TypeId)));
				__builder2.AddAttribute(167, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.TypeId));
				__builder2.AddAttribute(168, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.AddMarkupContent(169, "<option></option>\r\n					");
					__builder3.AddMarkupContent(170, "<option value=\"1\">\r\n						متن\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(171, "<option value=\"2\">\r\n						متن چند خطی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(172, "<option value=\"3\">\r\n						عددی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(173, "<option value=\"4\">\r\n						بله - خیر\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(174, "<option value=\"5\">\r\n						انتخابی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(175, "<option value=\"6\">\r\n						متن فارسی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(176, "<option value=\"7\">\r\n						متن فارسی چند خطی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(177, "<option value=\"8\">\r\n						متن انگلیسی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(178, "<option value=\"9\">\r\n						متن انگلیسی چند خطی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(179, "<option value=\"10\">\r\n						شماره تماس\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(180, "<option value=\"11\">\r\n						ایمیل\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(181, "<option value=\"12\">\r\n						وب سایت\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(182, "<option value=\"13\">\r\n						کد اقتصادی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(183, "<option value=\"14\">\r\n						شناسه ملی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(184, "<option value=\"15\">\r\n						شماره ثبت\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(185, "<option value=\"16\">\r\n						کد پستی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(186, "<option value=\"17\">\r\n						کد ملی\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(187, "<option value=\"18\">\r\n						سال\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(188, "<option value=\"19\">\r\n						شناسه ملی/شناسه نوآوری\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(189, "<option value=\"20\">\r\n						فایل تصویری\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(190, "<option value=\"21\">\r\n						فایل PDF\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(191, "<option value=\"22\">\r\n						تاریخ\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(192, "<option value=\"23\">\r\n						استان\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(193, "<option value=\"24\">\r\n						کشور\r\n					</option>\r\n					");
					__builder3.AddMarkupContent(194, "<option value=\"25\">\r\n						مولتی سلکت\r\n					</option>");
				}));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(195, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<int?>>(196);
				__builder2.AddAttribute(197, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<int?>>>(() => request.TypeId));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(198, "\r\n			");
				__builder2.OpenElement(199, "div");
				__builder2.AddAttribute(200, "class", "form-group");
				__builder2.OpenElement(201, "label");
				__builder2.AddAttribute(202, "class", "font-size-h6 font-weight-bolder text-dark");
				__builder2.AddContent(203, NameLoc["Required"]);
				__builder2.CloseElement();
				__builder2.AddMarkupContent(204, "\r\n				");
				// Required is a non-nullable bool, so the value attributes "true" and "false" are
				// what get parsed into it.
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputSelect<bool>>(205);
				__builder2.AddAttribute(206, "class", "form-control form-control-solid h-auto py-7 px-6 rounded-lg form-control-bl");
				__builder2.AddAttribute(207, "Value", RuntimeHelpers.TypeCheck<bool>(request.Required));
				__builder2.AddAttribute(208, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => request.Required = __value, request.Required)));
				__builder2.AddAttribute(209, "ValueExpression", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<bool>>>(() => request.Required));
				__builder2.AddAttribute(210, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.AddMarkupContent(211, "<option></option>\r\n					");
					__builder3.AddMarkupContent(212, "<option value=\"true\">بله</option>\r\n					");
					__builder3.AddMarkupContent(213, "<option value=\"false\">خیر</option>");
				}));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(214, "\r\n				");
				__builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<bool>>(215);
				__builder2.AddAttribute(216, "For", RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<bool>>>(() => request.Required));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(217, "\r\n			");
				__builder2.OpenElement(218, "div");
				__builder2.AddAttribute(219, "class", "form-group");
				__builder2.OpenElement(220, "button");
				// The class string is computed on each render. While requesting is true the button
				// gains btn-pulse; otherwise null is concatenated, which adds nothing to the
				// string.
				__builder2.AddAttribute(221, "class", "btn btn-hero-success " + (requesting ? "btn-pulse" : null));
				__builder2.AddAttribute(222, "type", "submit");
				__builder2.AddContent(223, CMSLoc["Send"]);
				__builder2.CloseElement();
				__builder2.CloseElement();
			}));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();
		}
		/// <summary>
		/// Route parameter from /forminput/edit/{Id:int}, null on the create route. Every branch in
		/// this component keys off HasValue, so an Id of 0 still counts as edit mode.
		/// </summary>
		[Parameter] public int? Id { get; set; }
		[Inject] private Infrastructure.Managers.BootcampRegistration.IBootcampRegistrationManager _bootcampRegistrationManager { get; set; }
		[Inject] private Infrastructure.Managers.Payment.IPaymentManager _paymentManager { get; set; }
		[Inject] private Infrastructure.Managers.Booth.IBoothManager _boothManager { get; set; }
		/// <summary>
		/// The only manager this page calls. It loads one form input by id, edits it and adds new
		/// ones, and each call returns a result with Succeeded and Title, plus Data for the load.
		/// </summary>
		[Inject] private Infrastructure.Managers.Form.IFormManager _formManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Users.IUserManager _userManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Roles.IRoleManager _roleManager { get; set; }
		[Inject] private Infrastructure.Managers.Preferences.PreferenceManager _preferenceManager { get; set; }
		[Inject] private Infrastructure.Managers.Interceptors.IHttpInterceptorManager _interceptor { get; set; }
		[Inject] private HttpClient _httpClient { get; set; }
		[Inject] private IAuthorizationService _authorizationService { get; set; }
		[Inject] private Infrastructure.Authentication.BlazorHeroStateProvider _stateProvider { get; set; }
		[Inject] private Blazored.LocalStorage.ILocalStorageService _localStorage { get; set; }
		/// <summary>
		/// Used after a successful add or edit to move to the list page.
		/// </summary>
		[Inject] private NavigationManager _navigationManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Account.IAccountManager _accountManager { get; set; }
		[Inject] private Infrastructure.Managers.Identity.Authentication.IAuthenticationManager _authenticationManager { get; set; }

		[Inject] private IStringLocalizer<global::Shared.Resources.MenuResource> MenuLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.ErrorMessageResource> ErrorLoc { get; set; }
		[Inject] private IStringLocalizer<global::Shared.Resources.Exhibition.BoothResource> BoothLoc { get; set; }
		/// <summary>
		/// Supplies the field labels, looked up by keys that match the request's property names.
		/// </summary>
		[Inject] private IStringLocalizer<global::Shared.Resources.DisplayNameResource> NameLoc { get; set; }
		/// <summary>
		/// Supplies page-level texts: the create and edit titles and the submit button label.
		/// </summary>
		[Inject] private IStringLocalizer<global::Shared.Resources.CMSResource> CMSLoc { get; set; }




		[Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; }

		/// <summary>
		/// The model every input binds to and the object sent on submit. It starts empty for the
		/// create route and is replaced, not mutated, when a record loads or the route switches
		/// back to create.
		/// </summary>
		private FormInputRequest request = new();
		/// <summary>
		/// Built only in the edit path of OnParametersSetAsync, so it stays null on the create
		/// route, where nothing is mapped.
		/// </summary>
		private IMapper _mapper;
		/// <summary>
		/// Reflects only the most recent edit-mode load. It is never cleared on the create route,
		/// because the create path of SubmitForm does not read it.
		/// </summary>
		private bool loadFailed;

		/// <summary>
		/// Runs each time the route's Id changes. Moving between the create and edit routes reuses
		/// the instance, which is why OnAfterRender also resets the model.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			// Because the fetch below is awaited, the component first renders with the current
			// request before the loaded values arrive. On a first visit to an edit URL, that first
			// render is an empty form.
			if (Id.HasValue)
			{
				// A new mapper is configured on every edit-mode parameter pass, with FormProfile
				// as its only profile. That profile must define the FormInputResponse to
				// FormInputRequest map used below.
				this._mapper = new MapperConfiguration(c =>
				 {
					 c.AddProfile<FormProfile>();
				 }).CreateMapper();

				// If the load fails, the error is shown and saving is refused, so the stored record
				// is not overwritten with the fields the form holds.
				var result = await _formManager.GetFormInputByIdAsync(Id.Value);
				loadFailed = !result.Succeeded;
				if (!result.Succeeded)
				{
					// The form below stays on screen, still bound to whatever request held before
					// the load.
					requestStatus = 2;
					requestFailedError = result.Title;
				}
				if (result.Succeeded)
				{
					// Mapping returns a new FormInputRequest, so EditForm receives a new model and
					// resets its validation state.
					request = this._mapper.Map<FormInputResponse, FormInputRequest>(result.Data);
				}
			}
			else
			{
				// A non-zero Id on the model means it was loaded or submitted for an edit, so a
				// new empty request takes its place. On a fresh create visit request.Id is already
				// 0 and nothing happens.
				if (request.Id != 0)
				{
					request = new FormInputRequest();
					this.StateHasChanged();
				}
			}

		}

		/// <summary>
		/// Blazor keeps the same instance when the route changes from /forminput/edit/{Id} to
		/// /forminput/create. This check, like the create branch of OnParametersSetAsync, clears the
		/// data left over from the edit after the render.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			// Runs after every render. The StateHasChanged call triggers one more render, but by
			// then request.Id is 0, so the check fails and the cycle stops after a single extra
			// pass.
			if (!Id.HasValue)
				if (this.request.Id != 0)
				{
					request = new FormInputRequest();
					this.StateHasChanged();
				}
		}


		private async Task SubmitForm()
		{
			// Edit mode after a failed load exits before requesting is set, so the button does not
			// pulse and no call is made.
			if (Id.HasValue && loadFailed)
				return;
			// Set before the first await. Because the submit handler is asynchronous, Blazor
			// re-renders when it yields, so the pulse shows while the call is in flight.
			this.requesting = true;
			if (Id.HasValue)
			{
				// The route Id is written into the model, so the record updated is the one in the
				// URL, whatever Id the loaded model carried.
				request.Id = Id.Value;

				// Sends the whole bound model. On success the page leaves; on failure it stays
				// with the user's input intact and shows the error.
				var result = await _formManager.EditFormInputAsync(request);
				if (result.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					// Client-side navigation to the list page without a full reload. It adds a
					// history entry, so Back returns to this page.
					this._navigationManager.NavigateTo("/forminputs/", replace: false, forceLoad: false);
				}
				else
				{
					requesting = false;
					requestStatus = 2;
					requestFailedError = result.Title;
				}
			}
			else
			{
				// Create path: request.Id is sent as it stands, which is 0 after the resets in
				// OnParametersSetAsync and OnAfterRender.
				var result = await _formManager.AddFormInputAsync(request);
				if (result.Succeeded)
				{
					requesting = false;
					requestStatus = 1;
					this._navigationManager.NavigateTo("/forminputs/", replace: false, forceLoad: false);
				}
				else
				{
					// Same failure handling as the edit path: the typed values are kept, so the
					// user can correct them and submit again.
					requesting = false;
					requestStatus = 2;
					requestFailedError = result.Title;
				}
			}
		}
	}
}
