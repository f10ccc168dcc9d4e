/*
 * Mutable holder for one signature attribute as a name, raw value bytes, type text and an OID.
 * Every property has a public setter, and nothing is validated.
 */
namespace Signing;

internal class SignedAttributeData
{
	private string attributeName;

	private byte[] attributeValue;

	private string attributeType;

	private string attributeOid;

	public virtual string Name
	{
		get
		{
			return attributeName;
		}
		set
		{
			attributeName = value;
		}
	}

	public virtual byte[] Value
	{
		get
		{
			return attributeValue;
		}
		set
		{
			attributeValue = value;
		}
	}

	public virtual string Type
	{
		get
		{
			return attributeType;
		}
		set
		{
			attributeType = value;
		}
	}

	public virtual string Oid
	{
		get
		{
			return attributeOid;
		}
		set
		{
			attributeOid = value;
		}
	}
}
