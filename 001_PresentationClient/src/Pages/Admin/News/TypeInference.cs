/*
 * Opens a ListComponent<T> for the News list page, so T is inferred from the item and data
 * arguments instead of being written out. Each argument is set on the component parameter of the
 * same name. The last argument receives the created instance, so the page can keep a reference to
 * it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Presentation.Client.Components.CrudComponents;
using Shared.Wrapper;

namespace __Blazor.Presentation.Client.Pages.Admin.News.Index
{
    /// <summary>
    /// The helper Razor writes for a generic component: opens ListComponent&lt;T&gt; with the
    /// News list page's arguments in order.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// seq numbers the component frame and each __seqN its attribute. These must be the same on
        /// every render so the renderer can compare old and new trees.
        /// </summary>
        public static void CreateListComponent_0<T>(RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, PaginatedList<T> __arg1, int __seq2, Func<string, int, int, string, string, Task> __arg2, int __seq3, RenderFragment __arg3, int __seq4, RenderFragment __arg4, int __seq5, RenderFragment __arg5, int __seq6, Action<ListComponent<T>> __arg6)
        {
            __builder.OpenComponent<ListComponent<T>>(seq);
            __builder.AddAttribute(__seq0, "Item", __arg0);
            __builder.AddAttribute(__seq1, "Data", __arg1);
            __builder.AddAttribute(__seq2, "GetData", __arg2);
            __builder.AddAttribute(__seq3, "FilterContent", __arg3);
            __builder.AddAttribute(__seq4, "TableHeader", __arg4);
            __builder.AddAttribute(__seq5, "RowTemplate", __arg5);
            // Casts the captured instance back to ListComponent<T> before handing it to the page's
            // callback.
            __builder.AddComponentReferenceCapture(__seq6, __value => __arg6((ListComponent<T>)__value));
            __builder.CloseComponent();
        }
    }
}
