using RestSharp;

namespace ValbeRia.Rest
{
    /// <summary>
    /// Ein REST-Parameter mit Name, Wert und Typ.
    /// </summary>
    public abstract class RestParameter : IRestParameter
    {
        public ParameterType ParameterType { get; }

        public string HttpName { get; }

        public object HttpValue { get; }

        protected RestParameter(ParameterType parameterType, string httpName, object httpValue)
        {
            ParameterType = parameterType;
            HttpName = httpName;
            HttpValue = httpValue;
        }
    }

    /// <summary>
    /// Setzt den Wert für den Platzhalter <c>{name}</c> in der URL ein.
    /// </summary>
    public sealed class RestUrlParameter : RestParameter
    {
        public RestUrlParameter(string name, string value) : base(ParameterType.UrlSegment, name, value) { }
    }

    /// <summary>
    /// Ein Parameter im Query-String, auch bei POST, PUT und PATCH.
    /// </summary>
    public sealed class RestGetParameter : RestParameter
    {
        public RestGetParameter(string name, string value) : base(ParameterType.QueryString, name, value) { }
    }

    /// <summary>
    /// Ein Formularfeld (bei GET im Query-String).
    /// </summary>
    public sealed class RestPostParameter : RestParameter
    {
        public RestPostParameter(string name, string value) : base(ParameterType.GetOrPost, name, value) { }
    }

    /// <summary>
    /// Der Inhalt des Requests (JSON oder ein kodiertes Formular).
    /// </summary>
    public sealed class RestBodyParameter : RestParameter
    {
        public RestBodyParameter(string body) : base(ParameterType.RequestBody, "body", body) { }
    }
}
