using Microsoft.AspNetCore.Components.Forms;

namespace Presentation.Client.Components.FormInputs
{
    /// <summary>A radio group whose radios come from a loop in its content.</summary>
    public class InputRadioGroupWithForeach<TValue> : InputRadioGroup<TValue>
    {
    }
}
