// Stand-in for the Hl7.Fhir.STU3 model (NuGet Hl7.Fhir.STU3 is not served here), written from the project's callers.
// Primitive types: PrimitiveType, FhirString, FhirBoolean, Code<T>.
namespace Hl7.Fhir.Model
{
    /// <summary>A primitive value wrapped as an element (so that it can carry extensions).</summary>
    public abstract class PrimitiveType : Element
    {
        public object ObjectValue { get; set; }

        /// <summary>The value as a string; null when there is no value.</summary>
        public override string ToString()
        {
            return ObjectValue == null ? null : ObjectValue.ToString();
        }
    }

    public class FhirString : PrimitiveType
    {
        public FhirString(string value)
        {
            Value = value;
        }

        public string Value
        {
            get { return (string)ObjectValue; }
            set { ObjectValue = value; }
        }
    }

    public class FhirBoolean : PrimitiveType
    {
        public FhirBoolean(bool? value)
        {
            Value = value;
        }

        public bool? Value
        {
            get { return (bool?)ObjectValue; }
            set { ObjectValue = value; }
        }

        /// <summary>"true" or "false" as FHIR writes them; null when there is no value.</summary>
        public override string ToString()
        {
            if (Value == null)
            {
                return null;
            }

            return Value.Value ? "true" : "false";
        }
    }

    /// <summary>A coded value bound to the enum <typeparamref name="T"/>.</summary>
    public class Code<T> : PrimitiveType where T : struct
    {
        /// <summary>
        /// Unlike the library, this ToString gives the enum member's name, not its FHIR literal
        /// such as "male".
        /// </summary>
        public Code(T? value)
        {
            Value = value;
        }

        public T? Value
        {
            get { return (T?)ObjectValue; }
            set { ObjectValue = value; }
        }
    }
}
