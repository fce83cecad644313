/*
 * Holds the server address constants and the key material for talking to the backend. Encrypt
 * wraps an outgoing string in a fresh AES key sealed with RSA, and Verify checks an RSA/SHA-1
 * signature on incoming text. Both RSA paths build their key from the PublicKey modulus and the
 * Exponent bytes. Encrypt relies on AES_Encrypt running first, because AES_Encrypt stores the
 * generated key and IV in static fields that Encrypt then reads, and every caller shares those
 * statics.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class Encryptor
{
    public const string REMOTE_ACCESS = "REMOTE_ACCESS_KEY_PLACEHOLDER";
    public const string PROTOCOLL = "https://";
    public static string REMOTE_DOMAIN = "api.game-backend.example/";
    public const string VERSION_INFO_KEY = "azf8kQeFWevagh3Q";
    public const string FULL_VERSION = "eLjW7V2dojHzLsmY";
    public const string LIGHT_VERSION = "cjKNeYAk9pwo9jBN";
    public const string AD_INFO_KEY = "LJBucLjgb9TPsgK6";
    public const string AD_ACTIVE = "26tmAJiVRfWfsNiY";
    public const string AD_INACTIVE = "3ofQqJzLyXVjBQo4";


    // 1024-bit RSA modulus of the server key
    private static byte[] public_key = new byte[128];

	/// <summary>
	/// Big-endian public exponent bytes, the common RSA value 65537.
	/// </summary>
	private static byte[] exponent = new byte[] { 0x01, 0x00, 0x01 };

    private static byte[] aes_key = new byte[0];
    private static byte[] aes_iv = new byte[0];

    public static byte[] PublicKey
    {
        set { public_key = value; }
        get {return public_key; }
    }

    private static byte[] Exponent
    {
        set { exponent = value; }
        get { return exponent; }
    }

    private static byte[] AesKey
    {
        set { aes_key = value; }
        get { return aes_key; }
    }

    private static byte[] AesIv
    {
        set { aes_iv = value; }
        get { return aes_iv; }
    }

    /// <summary>
    /// Returns false as soon as VerifyData rejects the signature; otherwise it returns the result
    /// of VerifyHash over the SHA-1 of the same ASCII bytes. A signature string that isn't valid
    /// Base64 makes FromBase64String throw.
    /// </summary>
    public static bool Verify(string data, string signatureStr) 
	{
        byte[] signature = Convert.FromBase64String(signatureStr);

        // convert key into RSAParameters structure
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        RSAParameters parameters;

        parameters = new RSAParameters();
        parameters.Modulus = PublicKey;
        parameters.Exponent = Exponent;
        rsa.ImportParameters(parameters);

        // prepare hash
        SHA1Managed sha1 = new SHA1Managed();

        byte[] dataBytes = System.Text.Encoding.ASCII.GetBytes(data);
        byte[] hash;

        bool a2 = rsa.VerifyData(dataBytes, "SHA1", signature);

        if (!a2) return false;

        hash = sha1.ComputeHash(dataBytes);
        return rsa.VerifyHash(hash, CryptoConfig.MapNameToOID ("SHA1"), signature);
	}

    public static string Encrypt(string data)
    {
        byte[] crypted_data = AES_Encrypt(data);
        string encrypted_key = RSA_Encrypt(AesKey);

        // The output looks like base64(IV):base64(RSA(key)):base64(ciphertext). Base64 never
        // contains a colon, so the receiver can split on it.
        string encrypted_str = Convert.ToBase64String(AesIv) + ":" + encrypted_key + ":" + Convert.ToBase64String(crypted_data);


        return encrypted_str;


    }

    static string RSA_Encrypt(byte[] data)
    {
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        RSAParameters parameters;

        parameters = new RSAParameters();
        parameters.Modulus = PublicKey;
        parameters.Exponent = Exponent;
        rsa.ImportParameters(parameters);

        // Passing false selects PKCS#1 v1.5 padding, and the 16-byte AES key fits in a single RSA
        // block.
        byte[] encrypted_data = rsa.Encrypt(data, false);
        return Convert.ToBase64String(encrypted_data);
    }

    static byte[] AES_Encrypt(string data)
    {
        RijndaelManaged aes = new RijndaelManaged();
        aes.KeySize = 128;
        aes.BlockSize = 128;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        // create aes keys
        aes.GenerateKey();
        aes.GenerateIV();

        // Keeping the fresh key and IV in the statics is what lets Encrypt send them with the
        // ciphertext. Each call overwrites them.
        AesKey = aes.Key;
        AesIv = aes.IV;

        byte[] dataArray = Encoding.ASCII.GetBytes(data);
        MemoryStream resultArray = new MemoryStream();

        ICryptoTransform cTransform = aes.CreateEncryptor();
        // Disposing the CryptoStream writes the final PKCS7-padded block, so ToArray must come
        // after the using block. For example, 20 input bytes yield 32 bytes of ciphertext.
        using (CryptoStream csEncrypt = new CryptoStream(resultArray, cTransform,
                    CryptoStreamMode.Write)) {
            csEncrypt.Write(dataArray, 0, dataArray.Length);

        }
        return resultArray.ToArray();
    }


}
