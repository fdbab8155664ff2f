namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a delegate for optional encryption or
    /// decryption of data. If 'encrypt' is true, the
    /// data will be encrypted. If 'encrypt' is false,
    /// the data will be decrypted.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
