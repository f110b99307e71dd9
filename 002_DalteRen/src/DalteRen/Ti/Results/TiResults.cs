/*
 * Like the single-item envelope, but the data key deserializes into an array of TData alongside
 * the error list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DalteRen.Ti.Entities;

namespace DalteRen.Ti.Results;
public sealed class TiResults<TData>
{
    [JsonProperty("data")]
    public TData[] Data { get; set; }

    [JsonProperty("errors")]
    public List<TiRestResponseError> Errors { get; set; }
}
