using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using System.Xml.Serialization;

namespace ValbeRia.Rest
{
    /// <summary>
    /// Definiert die vom Rest-Server unterstützten Operationen, d.h. HTTP-Methoden.
    /// </summary>
    public enum RestMethod
    {
        /// <summary>
        /// Values follow declaration order from 0 (Get = 0 through Copy = 8), and each Description
        /// holds the HTTP verb text.
        /// </summary>
        [System.ComponentModel.Description("GET")] Get,
        [System.ComponentModel.Description("POST")] Post,
        [System.ComponentModel.Description("PUT")] Put,
        [System.ComponentModel.Description("DELETE")] Delete,
        [System.ComponentModel.Description("HEAD")] Head,
        [System.ComponentModel.Description("OPTIONS")] Options,
        [System.ComponentModel.Description("PATCH")] Patch,
        [System.ComponentModel.Description("MERGE")] Merge,
        [System.ComponentModel.Description("COPY")] Copy,
        /// <summary>
        /// These aliases share their counterpart's value (GET == Get), so the two cannot be told
        /// apart at run time. ToString may return either name, so both Descriptions must stay
        /// identical.
        /// </summary>
        [System.ComponentModel.Description("GET")] GET = Get,
        [System.ComponentModel.Description("POST")] POST = Post,
        [System.ComponentModel.Description("PUT")] PUT = Put,
        [System.ComponentModel.Description("PATCH")] PATCH = Patch
    }

    /// <summary>
    /// Definiert ein einzelnes REST-Parameter.
    /// </summary>
    public interface IRestParameter
    {
        /// <summary>
        /// Der Typ des Parameters.
        /// Dies ist wichtig, wenn der aufgerufene REST-Service Web Forms verwendet.
        /// </summary>
        ParameterType ParameterType { get; }

        /// <summary>
        /// Der Name, der für den HTTP-Request verwendet werden soll.
        /// </summary>
        string HttpName { get; }

        /// <summary>
        /// Der Wert des Parameters.
        /// Als begleitende Information zu Parameter.HttpName.    
        /// </summary>
        object HttpValue { get; }
    }
}
