/*
 * Holds the PIN tries left and a status enum value; with no JsonProperty attributes, the property
 * names themselves serve as the JSON keys.
 */
using Newtonsoft.Json;
using DalteRen.Ti.Entities;

using DalteRen.Ti.Enums;

namespace DalteRen.Ti.Results;

public class TiRestResponsePinStatus
{
    public int leftTries { get; set; }
    public Enums.TiPinStatus status { get; set; }
}
