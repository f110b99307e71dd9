using Newtonsoft.Json;
using DalteRen.Ti.Entities;

using DalteRen.Ti.Enums;

namespace DalteRen.Ti.Results;

public class TiRestResponsePinStatus
{
    public int leftTries { get; set; }
    public TiPinStatus status { get; set; }
}
