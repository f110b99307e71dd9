/*
 * Holds only the errors list, under the same key that the generic result envelopes use.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DalteRen.Ti.Entities;

namespace DalteRen.Ti.Results;

public class TiResultRestResponseError
{
    [JsonProperty("errors")]
    public List<TiRestResponseError> Errors { get; set; }
}
