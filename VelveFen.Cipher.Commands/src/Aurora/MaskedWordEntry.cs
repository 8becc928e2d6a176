namespace VelveFen.Cipher.Core.Forms
{
    /// <summary>
    /// Holds one masked word. It is fixed at construction and may be null.
    /// </summary>
    sealed class MaskedWordEntry
    {
        private string m_MaskedWord;

        public MaskedWordEntry( string maskedWord )
        {
            m_MaskedWord = maskedWord;
        }

        public string MaskedWord
        {
            get { return m_MaskedWord; }
        }
    }
}
