namespace PelreLin
{
    /// <summary>
    /// Describes the Parameters to each scanner version paired.
    /// </summary>
    public class SynapseParameter
    {
        private string nameField;
        /// <summary>
        /// Indexes the cable's data bytes, counted after the four id octets and the length octet.
        /// </summary>
        private int startByteIndexField;
        /// <summary>
        /// Bit 0 is the least significant. The offset plus LengthInBits must stay within 8, or
        /// encoding and decoding fail.
        /// </summary>
        private int startBitOffsetField;
        /// <summary>
        /// A value must be below 2^LengthInBits; for example, 3 bits hold 0 to 7.
        /// </summary>
        private int lengthInBitsField;
        private int idField;

        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="byteIndex">The index of the byte holding the parameter.</param>
        /// <param name="bitOffset">The start bit within that byte.</param>
        /// <param name="lengthBits">The number of bits of the parameter.</param>
        /// <param name="id">The parameter id.</param>
        internal SynapseParameter(string name, int byteIndex, int bitOffset, int lengthBits, int id)
        {
            nameField = name;
            startByteIndexField = byteIndex;
            startBitOffsetField = bitOffset;
            lengthInBitsField = lengthBits;
            idField = id;
        }

        /// <summary>
        /// Gets the scanner Name.
        /// </summary>
        public string Name
        {
            get
            {
                return nameField;
            }
        }

        /// <summary>
        /// Gets the Byte Index offset value.
        /// </summary>
        public int StartByteIndex
        {
            get { return startByteIndexField; }
        }

        /// <summary>
        /// Gets the start position of the scanner after setting the start byte index postion.
        /// </summary>
        public int StartBitOffset
        {
            get { return startBitOffsetField; }
        }

        /// <summary>
        /// Gets the length of the bits in the cable buffer for the scanner.
        /// </summary>
        public int LengthInBits
        {
            get { return lengthInBitsField; }
        }

        /// <summary>
        /// Gets the value of the scanner Parameter Id 
        /// </summary>
        public int ID
        {
            get { return idField; }
        }
    }
}
