/*
 * Renders a fixed page at /booth/prices that shows booth price tiers for three registration
 * periods and links on to booth registration and a rules document. All output comes from four
 * constant HTML strings that BuildRenderTree writes as raw markup in a set order: page-wide
 * styles, a header band, a row of period markers, then the price table with its notes and buttons.
 * Nothing in the render depends on data or component state, so every render emits identical
 * markup. The highlighted current period is written into the strings themselves, not computed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Presentation.Client.Infrastructure.Authentication;
using Presentation.Client.Infrastructure.Managers.BootcampRegistration;
using Presentation.Client.Infrastructure.Managers.Booth;
using Presentation.Client.Infrastructure.Managers.Form;
using Presentation.Client.Infrastructure.Managers.Identity.Account;
using Presentation.Client.Infrastructure.Managers.Identity.Authentication;
using Presentation.Client.Infrastructure.Managers.Identity.Roles;
using Presentation.Client.Infrastructure.Managers.Identity.Users;
using Presentation.Client.Infrastructure.Managers.Interceptors;
using Presentation.Client.Infrastructure.Managers.Payment;
using Presentation.Client.Infrastructure.Managers.Preferences;
using Presentation.Client.Shared;
using Shared.Resources;
using Shared.Resources.Exhibition;
using System.Net.Http;

namespace Presentation.Client.Pages.Booth
{
    /// <summary>
    /// Both attributes are present, and in ASP.NET Core authorization [AllowAnonymous] takes
    /// precedence over [Authorize], so visitors reach this route without signing in. The page is
    /// laid out inside EmptyLayout rather than the application's default layout.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Route("/booth/prices")]
    [Layout(typeof(EmptyLayout))]
    public class Prices : ComponentBase
    {
        /// <summary>
        /// Styles for the whole page, emitted as a style element inside the component's markup.
        /// Because it is not scoped, its rules, including the body background image, apply to the
        /// entire document while this page is shown. The .day rules use a clip-path polygon to cut
        /// each period box into a chevron, and a negative right margin makes neighbouring chevrons
        /// overlap. The [dir="rtl"] rules switch direction and mirror that polygon, so the arrows
        /// point the other way in right-to-left documents. The max-width 768px media query narrows
        /// the chevrons, tightens their offsets and shrinks the time-span and table font sizes for
        /// small screens.
        /// </summary>
        private const string PageStyles = "<style>\r\n\t.header-programs {\r\n\t\ttext-align: center;\r\n\t\tfont-size: 15pt;\r\n\t\tpadding: 15px;\r\n\t\tpadding-top: 15px;\r\n\t\tpadding-right: 15px;\r\n\t\tpadding-bottom: 15px;\r\n\t\tpadding-left: 15px;\r\n\t\tcolor: #000;\r\n\t\tbackground: rgb(41,92,169);\r\n\t\tbackground: linear-gradient(0deg, rgb(0, 0, 0) 0%, rgb(0, 20, 50) 100%);\r\n\t\tpadding-bottom: 25px;\r\n\t\theight: 175px;\r\n\t}\r\n\r\n\t.calendar-section {\r\n\t\tmin-height: 400px;\r\n\t\tbackground: rgb(0, 25, 63);\r\n\t\theight: calc(100vh - 225px);\r\n\t\tmax-width: 970px;\r\n\t\ttext-align: right;\r\n\t\twidth: 100%;\r\n\t\tdisplay: inline-block;\r\n\t}\r\n\r\n\t.times {\r\n\t\tdirection: rtl;\r\n\t\tposition: absolute;\r\n\t\tmargin-top: 70px;\r\n\t\ttop: 0px;\r\n\t\tright: 30px;\r\n\t\twidth: 90px;\r\n\t}\r\n\r\n\t.location-section {\r\n\t\tdisplay: none;\r\n\t\tposition: relative;\r\n\t\tpadding-right: 112px;\r\n\t\ttext-align: center;\r\n\t\tpadding-top: 15px;\r\n\t\tleft: 0px;\r\n\t\tmargin: auto;\r\n\t}\r\n\r\n\t\t.location-section.active {\r\n\t\t\tdisplay: inline-block;\r\n\t\t}\r\n\r\n\t.location {\r\n\t\tmargin-top: 11px;\r\n\t\tpadding: 8px;\r\n\t\twidth: 200px;\r\n\t\tbackground-color: #000c1e;\r\n\t\tborder-radius: 5px;\r\n\t\tcolor: #fff;\r\n\t\tdisplay: inline-block;\r\n\t\tfont-size: 11pt;\r\n\t\tbox-shadow: 0px 0px 10px rgba(21, 21, 21, 0.61);\r\n\t\tdisplay: inline-block;\r\n\t}\r\n\r\n\t.clock-event {\r\n\t\tdisplay: inline-block;\r\n\t\tcolor: #fff;\r\n\t\tfont-size: 10pt;\r\n\t\theight: 40px;\r\n\t\ttext-align: left;\r\n\t\tfont-weight: 100;\r\n\t\tfloat: right;\r\n\t\twidth: 60px;\r\n\t}\r\n\r\n\t.all-events {\r\n\t\tdisplay: none;\r\n\t\tdirection: rtl;\r\n\t\tposition: relative;\r\n\t\ttop: 0px;\r\n\t\tpadding-right: 115px;\r\n\t}\r\n\r\n\t\t.all-events.active {\r\n\t\t\tdisplay: block;\r\n\t\t}\r\n\r\n\t.location-events {\r\n\t\tposition: relative;\r\n\t\twidth: 200px;\r\n\t\tdisplay: inline-block;\r\n\t\tmargin-top: 10px;\r\n\t\tfloat: right;\r\n\t\tmargin-right: 2px;\r\n\t}\r\n\r\n\t.event {\r\n\t\tright: 0px;\r\n\t\tpadding: 1.5px;\r\n\t\twidth: 200px;\r\n\t\tmin-width: 200px;\r\n\t\tdisplay: inline-block;\r\n\t\tposition: relative;\r\n\t}\r\n\r\n\t.inner-event {\r\n\t\tbackground-color: #fbb50e;\r\n\t\tborder-radius: 4px;\r\n\t\tcolor: #00193f;\r\n\t\tfont-size: 9pt;\r\n\t\ttext-align: center;\r\n\t\tborder: 0px solid #000f26;\r\n\t\tpadding: 3px;\r\n\t\tpadding-right: 3px;\r\n\t\tpadding-left: 3px;\r\n\t\tpadding-right: 3px;\r\n\t\tpadding-left: 3px;\r\n\t\tpadding-right: 3px;\r\n\t\tpadding-left: 3px;\r\n\t\theight: 100%;\r\n\t\ttransition: transform 50ms;\r\n\t\tpadding-right: 5px;\r\n\t\tpadding-left: 5px;\r\n\t\tdisplay: flex;\r\n\t\talign-items: center;\r\n\t\tjustify-content: center;\r\n\t\tfont-weight: 500;\r\n\t\tbackground-color: #fbb034;\r\n\t\tbackground-image: linear-gradient(315deg, #fbb034 0%, #ffdd00 74%);\r\n\t}\r\n\r\n\t\t.inner-event * {\r\n\t\t\tfont-weight: 500 !important;\r\n\t\t}\r\n\r\n\t\t.inner-event:hover {\r\n\t\t\tposition: absolute;\r\n\t\t\theight: auto;\r\n\t\t\tz-index: 999;\r\n\t\t\ttransform: scale(1.03);\r\n\t\t\tbox-shadow: 0 0 5px #000;\r\n\t\t\tmin-height: 100%;\r\n\t\t\tmin-width: 100%;\r\n\t\t}\r\n\r\n\t.super-title {\r\n\t\tdisplay: none;\r\n\t\tfont-size: 9pt;\r\n\t\tmargin-bottom: 10px;\r\n\t}\r\n\r\n\t.inner-event:hover .super-title {\r\n\t\tdisplay: block;\r\n\t}\r\n\r\n\t.speakersnames {\r\n\t\tdisplay: none;\r\n\t}\r\n\r\n\t.inner-event:hover .speakersnames {\r\n\t\tdisplay: block;\r\n\t}\r\n\r\n\r\n\t.event:hover {\r\n\t\tz-index: 999999;\r\n\t}\r\n\r\n\r\n\t.days-section {\r\n\t\tbackground: linear-gradient(0deg, rgb(0, 19, 47) 0%, rgb(0, 23, 59) 100%);\r\n\t\ttext-align: center;\r\n\t\tdirection: ltr;\r\n\t}\r\n\r\n\t.day.active {\r\n\t\tbackground-color: #fbb50e;\r\n\t\tbox-shadow: 0px 0px 5px rgba(251, 181, 14, 0.61);\r\n\t}\r\n\r\n\t.day {\r\n\t\tdisplay: inline-block;\r\nwidth: 30%;\r\ndirection: ltr;\r\nheight: 70px;\r\nbackground-color: #fff;\r\nmargin: 0px;\r\n  margin-right: 0px;\r\n  margin-bottom: 0px;\r\n  margin-left: 0px;\r\nmargin-left: 0px;\r\nline-height: 23px;\r\nfont-size: 11pt;\r\nbox-shadow: 0px 0px 5px rgb(255 255 255 / 28%);\r\ncursor: pointer;\r\nclip-path: polygon(90% 0%, 100% 50%, 90% 100%, 0% 100%, 10% 50%, 0% 0%);\r\nmargin-right: -31px;\r\npadding-left: 12px;\r\nmargin-bottom: 10px;\r\npadding-top: 11px;\r\nposition: relative;\r\nleft: -17px;\r\nmax-width: 338px;\r\n\t}\r\n\r\n\t\r\n\tbody {\r\n\t\tbackground-image: url(/Content/images/2021/bg-why-dalsatec.jpg);\r\n\t\tbackground-size: cover;\r\n\t\tbackground-attachment: fixed;\r\n\t}\r\n\r\n\t.mCS-dir-rtl > .mCSB_inside > .mCSB_container {\r\n\t\tpadding-bottom: 80px !important;\r\n\t\tmax-width: 100%;\r\n\t\tmargin-left: 0px;\r\n\t}\r\n\r\n\t.time-span {\r\n\t\tfont-size: 9pt;\r\n\t\tfont-weight: bold;\r\n\t\tdirection: rtl !important;\r\n\t\tdisplay: inline-block;\r\n\t}\r\n\r\n\r\n\t@media screen and (max-width:768px) {\r\n\r\n\t\t.mCS-dir-rtl > .mCSB_inside > .mCSB_container {\r\n\t\t\toverflow-x: scroll;\r\n\t\t}\r\n\t\t.day{\r\n\t\t\tdisplay: inline-block;\r\nwidth: 33.3333333%;\r\ndirection: ltr;\r\nheight: 70px;\r\nbackground-color: #fff;\r\nmargin: 0px;\r\n  margin-right: 0px;\r\n  margin-bottom: 0px;\r\n  margin-left: 0px;\r\nmargin-right: 0px;\r\nmargin-bottom: 0px;\r\nmargin-left: 0px;\r\nmargin-left: 2px;\r\nline-height: 23px;\r\nfont-size: 9pt;\r\nbox-shadow: 0px 0px 5px rgb(255 255 255 / 28%);\r\ncursor: pointer;\r\nclip-path: polygon(90% 0%, 100% 50%, 90% 100%, 0% 100%, 10% 50%, 0% 0%);\r\nmargin-right: -16px;\r\npadding-left: 3px;\r\nmargin-bottom: 10px;\r\npadding-top: 11px;\r\nposition: relative;\r\nleft: -5px;\r\nmax-width: 338px;\r\n\t\t}\r\n\r\n\t\t.time-span {\r\n  font-size: 7pt;}\r\n\r\n  .table > :not(caption) > * > * {\r\n  font-size: 8pt;\r\n}\r\n\r\n\t}\r\n\r\n\t.btn-register {\r\n\t\tmax-width: 400px;\r\n\t\tdisplay: inline-block;\r\n\t\tline-height: 48px;\r\n\t}\r\n\r\n\t.table * {\r\n  font-family: 'iranyekan', Segoe UI, Tahoma;\r\n}\r\n\r\n\t[dir=\"rtl\"] .days-section {\r\n\t\tdirection: rtl;\r\n\t}\r\n\r\n\t[dir=\"rtl\"] .day {\r\n\t\tclip-path: polygon(100% 0%, 90% 50%, 100% 100%, 10% 100%, 0% 50%, 10% 0%);\r\n\t}\r\n\r\n\t[dir=\"rtl\"] .table {\r\n\t\tdirection: rtl;\r\n\t}\r\n\r\n</style>\r\n";

        /// <summary>
        /// Header band that holds the linked logo image, styled by the .header-programs rule in
        /// PageStyles.
        /// </summary>
        private const string HeaderMarkup = "<div class=\"header-programs text-center\"><a href=\"https://events.example\"><img src=\"/images/logoo.svg?ver=3\" class=\"img-responsive\" style=\"max-width: 250px; display: inline-block;\"></a></div>\r\n";

        /// <summary>
        /// Row of three chevron boxes, one per registration period, each with an id and a data-day
        /// value and its date range inside a time-span. Only the third box carries the active
        /// class, which gives it the highlighted background. That choice is hard-coded: to move the
        /// highlight to another period, edit this class list and the matching active sub-header
        /// cell in PriceTableMarkup together, or the two will disagree.
        /// </summary>
        private const string RegistrationPeriodsMarkup = "<div class=\"days-section\"><div id=\"day1\" data-day=\"1\" class=\"day \">\r\n\t\tثبت نام زود هنگام\r\n\t\t<br>\r\n\t\t<span class=\"time-span\">\r\n\t\t\t1402/11/01 الی 1402/11/30\r\n\t\t</span></div>\r\n\t<div id=\"day4\" data-day=\"4\" class=\"day \">\r\n\t\tثبت نام معمولی\r\n\t\t<br>\r\n\t\t<span class=\"time-span\">\r\n\t\t\t1402/12/01 الی 1402/12/29\r\n\t\t</span></div>\r\n\t<div id=\"day5\" data-day=\"5\" class=\"day active\">\r\n\t\tثبت نام دیرهنگام\r\n\t\t<br>\t<span class=\"time-span\">\r\n\t\t\t1403/1/1 الی 1403/1/20\r\n\t\t</span></div></div>\r\n";

        /// <summary>
        /// Price table with its own embedded style block, followed by a note paragraph and two link
        /// buttons, one to /booth/register and one that opens the rules document in a new tab.
        /// Under the title row, a sub-header row spans two columns per period, in the same order as
        /// the boxes in RegistrationPeriodsMarkup. Each body row then repeats a (label, price) pair
        /// for each of the three periods. The first and third prices in a row are the middle one
        /// scaled by 0.8 and 1.3. For example, 980,000 × 0.8 = 784,000 and 980,000 × 1.3 =
        /// 1,274,000, and likewise 2,800,000 gives 2,240,000 and 3,640,000. If a middle price is
        /// changed, recompute the other two the same way so the row stays consistent with the
        /// percentages in the sub-headers.
        /// </summary>
        private const string PriceTableMarkup = "<div class=\"text-center\" style=\"background-color: #000;\r\n        background: rgb(41,92,169);\r\n        background: linear-gradient(0deg,rgb(0, 20, 50) 0%, rgb(0, 16, 40) 100%);\r\n        width: 100%;\"><div class=\"calendar-section\"><div class=\"table-responsive\" dir=\"ltr\"><style>\r\n\t\t\t\t.header-table-price {\r\n\t\t\t\t\ttext-align: center;\r\n\t\t\t\t\tcolor: #fff;\r\n\t\t\t\t\tbackground-color: #000 !important;\r\n\t\t\t\t}\r\n\r\n\t\t\t\t.sub-header-table-price {\r\n\t\t\t\t\tcolor: #000;\r\n\t\t\t\t\ttext-align: center;\r\n\t\t\t\t\tbackground: #fff !important;\r\n\t\t\t\t}\r\n\r\n\t\t\t\t\t.sub-header-table-price.active {\r\n\t\t\t\t\t\tbackground: linear-gradient( 315deg, #fbb034 0%, #fd0 74%) !important;\r\n\t\t\t\t\t}\r\n\r\n\r\n\t\t\t\t.sub2-header-table-price {\r\n\t\t\t\t\tbackground: none;\r\n\t\t\t\t\ttext-align: center;\r\n\t\t\t\t\tcolor: #fff;\r\n\t\t\t\t\tbackground-color: #3254a0 !important;\r\n\t\t\t\t}\r\n\t\t\t\t.table{\r\n\t\t\t\t\tdirection:ltr;\r\n\t\t\t\t}\r\n\t\t\t\t.td-info{\r\n\t\t\t\t\tbackground-color: #ffffff !important;\r\n    font-size: 9pt;\r\n    font-weight: 500;\r\n\t\t\t\t}\r\n\t\t\t\t.text-info{\r\n\t\t\t\t\ttext-align:center;\r\n\t\t\t\t\tcolor:#fff !important;\r\n\t\t\t\t\tdirection:rtl;\r\n\t\t\t\t}\r\n\t\t\t</style>\r\n\t\t\t<table class=\"table\"><tr><td class=\"header-table-price\" colspan=\"8\">\r\n\t\t\t\t\t\tتعرفه واگذاری 1403\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t<tr><td class=\"sub-header-table-price \" colspan=\"2\">\r\n\t\t\t\t\t\tزودهنگام (20 درصد تخفیف)\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"sub-header-table-price \" colspan=\"2\">\r\n\t\t\t\t\t\tمعمولی (بدون تخفیف)\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"sub-header-table-price active\" colspan=\"2\">\r\n\t\t\t\t\t\tدیر هنگام (30 درصد افزایش قیمت)\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t<tr><td class=\"sub2-header-table-price\">قیمت</td>\r\n\t\t\t\t\t<td class=\"sub2-header-table-price\">نوع</td>\r\n\t\t\t\t\t<td class=\"sub2-header-table-price\">قیمت</td>\r\n\t\t\t\t\t<td class=\"sub2-header-table-price\">نوع</td>\r\n\t\t\t\t\t<td class=\"sub2-header-table-price\">قیمت</td>\r\n\t\t\t\t\t<td class=\"sub2-header-table-price\">نوع</td></tr>\r\n\t\t\t\t<tr><td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین بدون غرفه سازی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t784,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین بدون غرفه سازی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t980,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین بدون غرفه سازی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t1,274,000\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t<tr><td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین با غرفه سازی تیپ\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t1,120,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین با غرفه سازی تیپ\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t1,400,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tهر متر زمین با غرفه سازی تیپ\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t1,820,000\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t<tr><td class=\"td-info\">\r\n\t\t\t\t\t\tغرفه اشتراکی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t4,480,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tغرفه اشتراکی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t5,600,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tغرفه اشتراکی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t7,280,000\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t<tr><td class=\"td-info\">\r\n\t\t\t\t\t\tکانتر استارتاپی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t2,240,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\tکانتر استارتاپی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t2,800,000\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\tکانتر استارتاپی\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td class=\"td-info\">\r\n\t\t\t\t\t\t3,640,000\r\n\t\t\t\t\t</td></tr></table></div>\r\n\t\t\t<br>\r\n\t\t<p class=\"text-info\">\r\nقیمت ها به تومان می باشد.\r\n<br>\r\nتخفیف زودهنگام منوط به واریز پیش پرداخت می باشد.\r\n\t\t\t</p>\r\n\t\t\t\r\n\t\t\t<br>\r\n\t\t\r\n\t\t\t<div class=\"text-center\"><a class=\"login100-form-btn btn-hero-success btn-register\" href=\"/booth/register\">ثبت نام غرفه</a></div>\r\n\t\t\t\t<br>\r\n\t\t\t\t<div class=\"text-center\"><a class=\"login100-form-btn btn-hero-warning btn-register\" target=\"_blank\" href=\"/doc/14021114-DALSATEC 2024 Exhibitors Rules & Guidelines.pdf\">مشاهده قوانین و مقررات نمایشگاه نمونه</a></div>\r\n\t\t<br></div></div>";

        /// <summary>
        /// Every [Inject] property is filled by the Blazor service container when the component is
        /// created. If any of these types has no registration, creating the page throws, even
        /// though the render below only emits constant markup.
        /// </summary>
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
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }
        [Inject] private IStringLocalizer<MenuResource> MenuLoc { get; set; }
        [Inject] private IStringLocalizer<ErrorMessageResource> ErrorLoc { get; set; }
        [Inject] private IStringLocalizer<BoothResource> BoothLoc { get; set; }
        [Inject] private IStringLocalizer<DisplayNameResource> NameLoc { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        /// <summary>
        /// The render tree is built by hand instead of from Razor markup. The method writes four
        /// raw markup frames in a fixed order and nothing else. No base call is needed, because
        /// ComponentBase's own BuildRenderTree adds nothing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts the string as raw HTML without encoding, so the style
            // element and its rules reach the browser unchanged. The sequence numbers 0 to 3 must
            // stay constant per call site. Blazor's diffing matches frames by these numbers across
            // renders, so renumbering or reordering them would make it rebuild frames instead of
            // recognising them as unchanged.
            builder.AddMarkupContent(0, PageStyles);
            // The header frame follows the styles, so it appears at the top of the visible page
            // above the period row.
            builder.AddMarkupContent(1, HeaderMarkup);
            // The period row comes before the table, so its highlighted box sits directly above
            // the price columns it corresponds to.
            builder.AddMarkupContent(2, RegistrationPeriodsMarkup);
            // The table frame is written last, so the note paragraph and the two buttons inside it
            // end the page.
            builder.AddMarkupContent(3, PriceTableMarkup);
        }
    }
}
