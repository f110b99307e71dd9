/*
 * Plain data holder pairing a machine name and key type with raw key bytes.
 */
namespace DalteRen.UserManagement.Entities;

public class GalsavanCryptoKey
{
	public int Id { get; set; }

	public string MachineName { get; set; }

	public string KeyType { get; set; }

	public byte[] KeyData { get; set; }
}
