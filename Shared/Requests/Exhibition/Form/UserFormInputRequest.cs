/*
 * One input of a user form: its Value plus names, defaults and possible values by language.
 */
namespace Shared.Requests.Exhibition.Form
{
    public class UserFormInputRequest
    {
        public string Name { get; set; }
        public string Name_Fa { get; set; }
        public string Value { get; set; }
        public string DefaultValueFa { get; set; }
        /// <summary>
        /// PossibleValues has no language suffix and sits beside PossibleValuesFa and
        /// PossibleValuesEn, just as Name sits beside Name_Fa and Name_En.
        /// </summary>
        public string PossibleValues { get; set; }
        public string PossibleValuesFa { get; set; }
        public string Name_En { get; set; }
        public string DefaultValueEn { get; set; }
        public int Id { get; set; }
        public string Language { get; set; }
        public string PossibleValuesEn { get; set; }
        public bool Required { get; set; }
        public int TypeId { get; set; }
    }
}
