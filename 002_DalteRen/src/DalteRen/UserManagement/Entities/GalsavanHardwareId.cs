/*
 * Plain data holder pairing a machine name with a hardware ID value and its signature.
 */
namespace DalteRen.UserManagement.Entities;

public class GalsavanHardwareId
{
	public int Id { get; set; }

	public string MachineName { get; set; }

	public string HardwareIdValue { get; set; }

	public string Signature { get; set; }
}
