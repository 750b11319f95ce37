/*
 * Describes one form input. Its names, default values and possible values come in _Fa/_En pairs.
 * Priority, ForEn and TypeId are nullable integers, and it also has a Required flag and a Value
 * string.
 */
namespace Shared.Responses.Exhibition.Form
{
    public class FormInputResponse
    {
        public int Id { get; set; }
        public string Name_Fa { get; set; }
        public string Name_En { get; set; }
        public string DefaultValueFa { get; set; }
        public string DefaultValueEn { get; set; }
        public string PossibleValuesFa { get; set; }
        public string PossibleValuesEn { get; set; }
        public int? Priority { get; set; }
        public int? ForEn { get; set; }
        public int? TypeId { get; set; }
        public bool Required { get; set; }
        public string Value { get; set; }
    }
}
