using System;
using System.IO;

/// <summary>
/// Encryption of serialized data is not part of this kit; every caller passes useEncryption false,
/// and both members refuse.
/// </summary>
public static class WbCryptoProvider
{
	public static MemoryStream encryptAndSerialize(MemoryStream stream)
	{
		throw new NotSupportedException("Encryption is not available in this kit.");
	}

	public static Stream decryptAndDeserialize(Stream stream)
	{
		throw new NotSupportedException("Encryption is not available in this kit.");
	}
}
