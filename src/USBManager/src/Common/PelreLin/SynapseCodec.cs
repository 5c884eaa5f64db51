/*
 * Converts between a text buffer of space-separated hex octets and a map of numeric parameter IDs
 * to decimal value strings, using per-version cable and bit-layout metadata that the constructor
 * loads and every later call only reads. Decoding validates the text, splits it into per-cable
 * entries keyed by a four-character id, and then extracts each requested parameter's bits from its
 * octet. Encoding validates the values, picks the cables and entry lengths they need, and packs
 * the bits into octets. It then adds id and length octets per cable, prepends the cable count and
 * a zero octet, and pads to the version's maximum size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Linq;

namespace PelreLin
{
    /// <summary>
    /// A Codec for converting Synapse buffer and parameters.
    /// </summary>
    public class SynapseCodec
    {
        /// <summary>
        /// Set only by the constructor, which throws rather than leave it null, so every method
        /// reads a loaded instance through MetaObject.
        /// </summary>
        private SynapseBufferMetaData sbm;

        /// <summary>
        /// Gets the value of the MetaObject field.
        /// </summary>
        public SynapseBufferMetaData MetaObject
        {
            get
            {
                return sbm;
            }
        }
        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="metaFile">The meta file path.</param>
        public SynapseCodec(string metaFile)
        {
            // A missing file, or a null or empty path, fails here before any deserialization.
            // Exceptions thrown by the deserializer itself are not caught and reach the caller as
            // they are.
            if (File.Exists(metaFile))
            {
                sbm = XmlDeserializer.Deserialize(metaFile);
            }
            else
            {
                throw new SynapseBufferMetaDataLoadingFailedException("Invalid File Path:  " + metaFile);
            }

            // A null deserialization result becomes the same exception type as a bad path, so a
            // codec is never returned without metadata.
            if (sbm == null)
            {
                throw new SynapseBufferMetaDataLoadingFailedException("Meta file deserialization failed");
            }
        }

        #region Synapse Decoding

        /// <summary>
        /// Decodes the given Synapse buffer into its corresponding parameterCategory-value pairs, using Synapse Parameter ID
        /// defined in the Synapse Parameter XML and the given parameter IDs. When a parameter is not found in the Synapse 
        /// Buffer, the method returns "0" for it.
        /// When its on buffer, the method returns the value defined in the buffer
        /// </summary>
        /// <param name="cableConfigParameterCategory">A List ofIDs for IFE Parameters defined in the corresponding Synapse parameter XML.</param>
        /// <param name="currentSynapseBuffer">A String of valid Synapse buffer. Each octet value in the buffer should be delimited by a space (i.e the 0xA3 0x10).</param>
        /// <param name="version">A String value for the Synapse Parameter XML version of the Synapse Parameter XML. (e.g., if the Synapse Parameter XML is 'IFESynapseBufferMetadata_V08.xml', then the given version string shoule be "V08".).</param>
        /// <returns>A dictionary of Synapse Parameter ID - value pairs, representing the Synapse correspodning to the given Synapse buffer. </returns>
        /// 
        public Dictionary<int, string> GetCableConfiguration(List<int> cableConfigParameterCategory, string currentSynapseBuffer, string version)
        {
            // A null or empty version is rejected before any parsing. This throw is outside the
            // try block, so it reaches the caller as UnsupportedVersionException rather than
            // wrapped.
            if (string.IsNullOrEmpty(version))
            {
                throw new UnsupportedVersionException("Unsupported Version :" + version);
            }
            // ID validation and the buffer split both run outside the try block, so their
            // exceptions, including conversion errors for malformed tokens, propagate without the
            // wrapping done below. IDs are checked against the cables of every version, not only
            // the requested one.
            CheckTheValidityOfConfigParaDictionary(cableConfigParameterCategory);
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            Dictionary<int, string> AllParaCategory = new Dictionary<int, string>();
            // Keys are the four id characters of each cable entry found in the buffer; values are
            // that entry's data octets, without the id and length octets.
            dict = DecodedBufferString(currentSynapseBuffer, version);
            List<string> _ConfigParameterCategory = new List<string>();
            try
            {
                // When the buffer declares zero cables the loop body never runs, so no version
                // lookup happens here and every requested ID gets the "0" default.
                foreach (string key in dict.Keys)
                {
                    int k = 0;
                    foreach (SynapseVersion s in sbm.SynapseVersions)
                    {
                        k++;
                        if (s.Version.Equals(version))
                        {
                            foreach (SynapseCable sc in s.SynapseCables)
                            {
                                // Trimming '\0' lets a three-character cable id match: the encoder
                                // pads such ids with a zero octet, which the decoder turns into a
                                // trailing '\0' character.
                                if (sc.Id == key.Trim('\0'))
                                {
                                    // StartByteIndex counts from the first data octet of this
                                    // entry, the octet right after the length octet.
                                    _ConfigParameterCategory = dict[key];
                                    foreach (SynapseParameter sp in sc.SynapseParameters)
                                    {
                                        // Only parameters the caller asked for are decoded; other
                                        // parameters of the same cable are skipped even when
                                        // present in the buffer.
                                        if (cableConfigParameterCategory.Contains(sp.ID))
                                        {
                                            int byte1 = sp.StartByteIndex;
                                            int byte1Position = sp.StartBitOffset;
                                            int NumberOfBits = sp.LengthInBits;
                                            string buffer = " ";
                                            // A parameter whose byte lies past the end of this
                                            // entry's data is left out here and later defaults to
                                            // "0".
                                            if (_ConfigParameterCategory.Count > byte1)
                                            {
                                                string hexValue = _ConfigParameterCategory[byte1];
                                                int bufferInt = Convert.ToInt32(hexValue, 16);
                                                if (bufferInt > 255)
                                                {
                                                    throw new BufferDecodingFailedException("Unsupported hexa value string : byte index " + byte1 + "=" + hexValue + " for this codec (The hexa string in the synapse buffer should be 8 bits long for this codec)");
                                                }
                                                // IntToBinary returns bits least significant first,
                                                // so index byte1Position + j is bit (offset + j) of
                                                // the octet. A parameter must fit in one octet: an
                                                // offset plus length above 8 indexes past the array
                                                // and ends in the generic catch as an unknown
                                                // exception.
                                                string[] buff = IntToBinary(bufferInt, 8);
                                                for (int j = 0; j < NumberOfBits; j++)
                                                {
                                                    buffer = buffer + buff[byte1Position + j];
                                                }
                                                // The bits were gathered low to high and are
                                                // reversed so the most significant comes first for
                                                // BaseToDecimal. Example: octet 0xB4 (10110100) with
                                                // offset 4 and length 3 gathers "110", reversed to
                                                // "011", giving 3, the same as (0xB4 >> 4) & 7.
                                                string dec = "";
                                                char[] buf = buffer.Trim(' ').ToCharArray();
                                                for (int i = buf.Length - 1; i >= 0; i--)
                                                {
                                                    dec = dec + buf[i];
                                                }
                                                int deci = BaseToDecimal(dec, 2);
                                                // Add throws on a repeated ID, for instance one
                                                // parameter ID reached through two cable entries.
                                                // That ArgumentException surfaces as an unknown
                                                // exception.
                                                AllParaCategory.Add(sp.ID, deci.ToString(CultureInfo.InvariantCulture));
                                            }
                                        }
                                    }
                                    // Only the first cable with a matching id is decoded for this
                                    // entry.
                                    break;
                                }
                            }
                            // The matched version ends the version scan for this entry, so later
                            // versions are never compared.
                            break;
                        }
                        else
                        {
                            // k reaches the version count only when the last version also failed
                            // to match, so an unknown version throws only after every version was
                            // compared.
                            if (k == sbm.SynapseVersions.Count)
                            {
                                throw new UnsupportedVersionException("Unsupported Version: " + version);
                            }
                        }
                    }
                }
                // Requested IDs not found in any cable entry are added with "0", so the result has
                // a key for every requested ID.
                AllParaCategory = PopulateCableConfigWithDefaultValue(cableConfigParameterCategory, AllParaCategory);
            }
            catch (SynapseBufferMetaDataLoadingFailedException e)
            {
                cableConfigParameterCategory = null;
                throw new BufferDecodingFailedException("Synapse Buffer Mata Data Loading Failed: " + e.Message + "\n" + e.StackTrace, e);
            }
            catch (UnsupportedVersionException ex)
            {
                cableConfigParameterCategory = null;
                throw new BufferDecodingFailedException(" Unsupported Version : " + ex.Message + "\n" + ex.StackTrace, ex);
            }
            catch (BufferDecodingFailedException ec)
            {
                cableConfigParameterCategory = null;
                // The new exception carries the original message and stack trace as text, but its
                // inner exception is the original's inner exception, not the original itself.
                throw new BufferDecodingFailedException("Synapse Buffer Decoding Failed: " + ec.Message + "\n" + ec.StackTrace, ec.InnerException);
            }
            catch (Exception e)
            {
                cableConfigParameterCategory = null;
                // Any other exception, such as an index or dictionary error, is wrapped here with
                // its text and kept as the inner exception.
                throw new BufferDecodingFailedException("Unknown Exception  : " + e.Message + "\n" + e.StackTrace, e);
            }
            return AllParaCategory;
        }
        /// <summary>
        /// Decodes the given Synapse buffer into its corresponding parameterCategory-value pairs, using the information defined in the Synapse Parameter XML
        /// </summary>
        /// <param name="currentSynapseBuffer">A String of valid Synapse buffer. Each octet value in the buffer should be 
        /// delimited by a space (i.e the 0xA3 0x10). </param>
        /// <param name="version">A String value for the Synapse Parameter XML version of the Synapse Parameter XML. (e.g., if
        /// the Synapse Parameter XML is 'IFESynapseBufferMetadata_V08.xml', then the given version string shoule be "V08".).</param>
        /// <returns>A Dictionary of Synapse Parameter ID-value pairs, representing the Synapse corresponding to the 
        /// given Synapse buffer. </returns> 
        /// 
        public Dictionary<int, string> GetCableConfiguration(string currentSynapseBuffer, string version)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            List<int> para = new List<int>();
            Dictionary<int, string> returncableConfigParameterCategory = new Dictionary<int, string>();
            try
            {
                // The buffer is decoded here only to learn which cable ids it holds; the overload
                // called below decodes it again. Unlike in that overload, failures of this first
                // split are wrapped by the catch blocks below.
                dict = DecodedBufferString(currentSynapseBuffer, version);

                foreach (string key in dict.Keys)
                {
                    // Cables are searched in every version, not only the requested one, so para
                    // can list an ID more than once. The other overload uses the list only for
                    // membership tests and default filling, where repeats have no effect.
                    foreach (SynapseVersion s in sbm.SynapseVersions)
                    {
                        foreach (SynapseCable sc in s.SynapseCables)
                        {
                            if (sc.Id == key.Trim('\0'))
                            {
                                foreach (SynapseParameter sp in sc.SynapseParameters)
                                {
                                    para.Add(sp.ID);
                                }
                            }
                        }
                    }
                }
                // Errors from the inner call arrive already wrapped as
                // BufferDecodingFailedException and are wrapped once more by the catch below, so
                // their messages nest.
                returncableConfigParameterCategory = GetCableConfiguration(para, currentSynapseBuffer, version);
            }
            catch (SynapseBufferMetaDataLoadingFailedException e)
            {
                returncableConfigParameterCategory = null;
                throw new BufferDecodingFailedException("Synapse Buffer Mata Data Loading Failed: " + e.Message + "\n" + e.StackTrace, e);
            }
            catch (UnsupportedVersionException ex)
            {
                returncableConfigParameterCategory = null;
                throw new BufferDecodingFailedException(" Unsupported Version : " + ex.Message + "\n" + ex.StackTrace, ex);
            }
            catch (BufferDecodingFailedException ec)
            {
                returncableConfigParameterCategory = null;
                throw new BufferDecodingFailedException("Synapse Buffer Decoding Failed: " + ec.Message + "\n" + ec.StackTrace, ec.InnerException);
            }
            catch (Exception e)
            {
                returncableConfigParameterCategory = null;
                throw new BufferDecodingFailedException("Unknown Exception  : " + e.Message + "\n" + e.StackTrace, e);
            }
            return returncableConfigParameterCategory;
        }
        #endregion

        #region Synapse Encoding
        /// <summary>
        /// Encodes the given parameterCategory-value pairs into its corresponding Synapse buffer.Each value pair should be
        /// declared in the Synapse Parameter file. The Synapse Parameter XML file can be loaded when constructing this 
        /// instance.
        /// </summary>
        /// <param name="cableConfigParameterCategory">A Dictionary of IFE Parameter ID-value pairs. The ID and value should
        /// be valid within the Synapse Parameter XML.</param>
        /// <param name="version">A String value for the Synapse Parameter XML version of the Synapse Parameter XML. (e.g., if
        /// the Synapse Parameter XML is 'IFESynapseBufferMetadata_V08.xml', then the given version string shoule be "V08".).</param>
        /// <returns> If any value is not valid for its corresponding parameter, then the method throws 
        /// BufferEncodingFailedException. Otherwise, the Synapse buffer is returned.</returns>
        /// 
        public string GetSynapseBuffer(Dictionary<int, string> cableConfigParameterCategory, string version)
        {
            // Validation runs before the try block, so its BufferEncodingFailedException reaches
            // the caller unwrapped. It collects IDs only from a matching version, so with an
            // unknown version every supplied ID is rejected.
            CheckTheValidityOfConfigParaDictionary(cableConfigParameterCategory, version);
            string builtBuffer = string.Empty;
            List<string> listOfCableType = new List<string>();
            Dictionary<string, int> lengthOfTheCableEntery = new Dictionary<string, int>();
            List<int> usedByteIndexes = new List<int>();
            List<int> startByteIndexes = new List<int>();
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> configParam;
            List<string> hexBuffer = new List<string>();
            List<string> ListOfCableId = new List<string>();

            Dictionary<string, int> lengthOfCableEnteryFromBuffer = new Dictionary<string, int>();
            Dictionary<int, string> local_confCategoryDictionary = new Dictionary<int, string>();
            int k = 0;

            try
            {
                foreach (SynapseVersion s in sbm.SynapseVersions)
                {
                    k++;
                    if (s.Version.Equals(version))
                    {
                        foreach (SynapseCable sc in s.SynapseCables)
                        {
                            // Add throws if two cables in the version share a name, which surfaces
                            // as an unknown exception.
                            lengthOfCableEnteryFromBuffer.Add(sc.CableName, sc.BufferSize);
                            // A fresh list per cable collects the IDs of the parameters placed in
                            // that cable.
                            listOfCableType = new List<string>();
                            foreach (SynapseParameter sp in sc.SynapseParameters)
                            {
                                if (cableConfigParameterCategory.ContainsKey(sp.ID))
                                {
                                    int parsedValue = 0;
                                    int result = 0;
                                    bool isNum = false;
                                    // Validation already required digits only. A digit string too
                                    // large for an int fails TryParse both there and here and is
                                    // treated as 0.
                                    isNum = int.TryParse(cableConfigParameterCategory[sp.ID], out parsedValue);
                                    result = isNum ? parsedValue : 0;

                                    // IntToBinary gives the low 8 bits least significant first;
                                    // reversing yields the usual binary string, and trimming
                                    // leading zeros leaves its minimal width. Example: 5 becomes
                                    // "00000101", then "101", which fits a field of 3 or more
                                    // bits. A value of 0 trims to an empty string.
                                    string[] tempBinaryValue = IntToBinary(result, 8);
                                    string myvalue = string.Empty; // Reversing binary value to get back actual binaryvalue of put in the config dictionary
                                    for (int j = tempBinaryValue.Length - 1; j >= 0; j--)
                                    {
                                        myvalue += tempBinaryValue[j];
                                    }
                                    string binaryString = (myvalue.TrimStart('0'));
                                    // Zero values are not placed, because the cable octets start
                                    // as zeros. Parameter 45001 is placed even when zero, so its
                                    // cable still gets an entry.
                                    if (result != 0 || sp.ID == 45001)
                                    {
                                        // The value's minimal bit width must fit the parameter's
                                        // field. Example: 8 (binary 1000) needs 4 bits and is
                                        // rejected for a 3-bit field.
                                        if (binaryString.Length <= sp.LengthInBits)
                                        {
                                            // Add throws on an ID placed twice, which happens if
                                            // the same parameter ID appears in two cables of this
                                            // version.
                                            local_confCategoryDictionary.Add(sp.ID, cableConfigParameterCategory[sp.ID]);
                                            // The start byte indexes of the placed parameters
                                            // decide how many data octets this cable's entry
                                            // needs.
                                            startByteIndexes.Add(sp.StartByteIndex);
                                            listOfCableType.Add(sp.ID.ToString(CultureInfo.InvariantCulture));
                                        }
                                        else
                                        {
                                            throw new BufferEncodingFailedException("Unsupported Value :  parameter " + sp.ID + " = " + int.Parse(cableConfigParameterCategory[sp.ID], CultureInfo.InvariantCulture) + " exceeds " + sp.LengthInBits + " bits");
                                        }
                                    }
                                }
                            }
                            // A cable enters the buffer only when at least one of its parameters
                            // was placed.
                            if (startByteIndexes.Count != 0)
                            {
                                usedByteIndexes = startByteIndexes.Distinct().ToList();
                                usedByteIndexes.Sort();
                                // if the supported cable lenght is shorter than the supporting lenght it has to match if not the following functionaly will take over.
                                if ((usedByteIndexes[(usedByteIndexes.Count - 1)] + 1) < sc.BufferSize)
                                {
                                    lengthOfTheCableEntery.Add(sc.Id, sc.BufferSize);
                                }
                                else
                                    lengthOfTheCableEntery.Add(sc.Id, usedByteIndexes[(usedByteIndexes.Count - 1)] + 1);

                                ListOfCableId.Add(sc.Id);

                                // dict, ListOfCableId and lengthOfTheCableEntery gain the same
                                // cable id together, so every cable id in dict has a length.
                                dict.Add(sc.Id, listOfCableType);
                                // Clearing here keeps one cable's byte indexes from counting
                                // toward the next cable.
                                startByteIndexes.Clear();
                              
                            }
                            // The scan stops once every requested ID is placed. Zero-valued IDs
                            // other than 45001 are never counted, so any such request makes the
                            // scan visit every cable.
                            if (local_confCategoryDictionary.Keys.Count == cableConfigParameterCategory.Keys.Count)
                            {
                                break;
                            }
                        }
                        break;
                    }
                    else
                    {
                        // k reaches the count only after the last version failed to match.
                        if (k == sbm.SynapseVersions.Count)
                        {
                            throw new UnsupportedVersionException("Unsupported Version: " + version);
                        }
                    }
                }
                // configParam maps each chosen cable id to its data octets as 8-character binary
                // strings. HexBufferBuilder turns these into hex octets with per-cable headers,
                // and SynapseBufferBuilder adds the buffer header and padding.
                configParam = ParametersOfParticularType(dict, lengthOfTheCableEntery, version, cableConfigParameterCategory); //Options based on the type
                hexBuffer = HexBufferBuilder(configParam, version);
                builtBuffer = SynapseBufferBuilder(hexBuffer, ListOfCableId, version);
            }
            catch (SynapseBufferMetaDataLoadingFailedException e)
            {
                builtBuffer = string.Empty;
                throw new BufferEncodingFailedException("Synapse Buffer Mata Data Loading Failed: " + e.Message + "\n" + e.StackTrace, e);
            }
            catch (UnsupportedVersionException ex)
            {
                builtBuffer = string.Empty;
                throw new BufferEncodingFailedException(" Unsupported Version :" + ex.Message + "\n" + ex.StackTrace, ex);
            }
            catch (BufferEncodingFailedException ec)
            {
                builtBuffer = string.Empty;
                // The inner exception of the wrapped exception is kept, not the wrapped exception
                // itself; its message and stack trace travel only as text.
                throw new BufferEncodingFailedException("Synapse Buffer Encoding Failed: " + ec.Message + "\n" + ec.StackTrace, ec.InnerException);
            }
            catch (Exception e)
            {
                builtBuffer = string.Empty;
                throw new BufferEncodingFailedException("Unknown Exception  : " + e.Message + "\n" + e.StackTrace, e);
            }
            // SynapseBufferBuilder upper-cases the text, while DecToHex and HexBufferBuilder mix
            // "0x" and "0X" prefixes. Lower-casing here gives one form, e.g. "0x01 0x00 0x41 ...".
            return builtBuffer.ToLower();
        }

        /// <summary>
        /// To Populate the dictionary with all the configuration values
        /// </summary>
        /// <param name="cableConfigParameterCategory">The Synapse list.</param>
        /// <param name="returncableConfigParameterCategory">The parameter list.</param>
        /// <returns>The complete configuration dictionary.</returns>
        private Dictionary<int, string> PopulateCableConfigWithDefaultValue(List<int> cableConfigParameterCategory, Dictionary<int, string> returncableConfigParameterCategory)
        {
            // Mutates and returns the same dictionary. IDs already decoded keep their values, and
            // an ID repeated in the list is added only once.
            foreach (int h in cableConfigParameterCategory)
            {
                if (!returncableConfigParameterCategory.ContainsKey(h))
                {
                    returncableConfigParameterCategory.Add(h, "0");
                }
            }
            return returncableConfigParameterCategory;
        }

        /// <summary>
        /// To Builds the Synapse buffer string.
        /// </summary>
        /// <param name="HexBuffer">The hex buffer.</param>
        /// <param name="cableId">The cable identifier.</param>
        /// <param name="version">The version.</param>
        /// <returns>Synapse buffer.</returns>
        private string SynapseBufferBuilder(List<string> HexBuffer, List<string> cableId, string version)
        {
            string hexStringBuffer = string.Empty;
            SynapseBufferMetaData metaData = MetaObject;
            string synapseBuffer = string.Empty;
            // Modifies the caller's list in place: the cable count becomes octet 0 and a zero
            // becomes octet 1, matching the two header octets the decoder skips.
            HexBuffer.Insert(0, DecToHex(cableId.Count));
            HexBuffer.Insert(1, DecToHex(0x00));// 1 is the index
            // Only the matching version pads, appending "0x00" octets until the list reaches
            // MaxBufferSize. HexBufferBuilder has already rejected a list that would exceed that
            // size once these two header octets are added.
            foreach (SynapseVersion sv in metaData.SynapseVersions)
            {
                if (sv.Version.Equals(version) && HexBuffer.Count < sv.MaxBufferSize)
                {
                    // Inserting at an index equal to Count appends to the end.
                    for (int i = HexBuffer.Count; i < sv.MaxBufferSize; i++)
                    {
                        HexBuffer.Insert(i, DecToHex(0x00));
                    }
                }
            }

            foreach (string hexValue in HexBuffer)
            {
                hexStringBuffer = hexStringBuffer + " " + hexValue;
            }
            // TrimStart removes the space that the join loop put before the first octet.
            synapseBuffer = hexStringBuffer.TrimStart(' ').ToUpperInvariant();
            return synapseBuffer;
        }

        /// <summary>
        /// To Builds the hexadecimal buffer entries for the cables.
        /// </summary>
        /// <param name="configParam">To contain all the configuration parameters.</param>
        /// <param name="version">To contain the metadata version.</param>
        /// <returns>List of hexadecimal buffer entries.</returns>
        private List<string> HexBufferBuilder(Dictionary<string, List<string>> configParam, string version)
        {
            // arr1 accumulates the entries of all cables, so the size check below applies to the
            // running total.
            List<string> arr1 = new List<string>();
            List<string> param = new List<string>();
            SynapseBufferMetaData metaData = MetaObject;
            foreach (string str in configParam.Keys)
            {
                // Each id character becomes one octet holding its character code. Example: "AB1"
                // gives 0X41 0X42 0X31.
                char[] cc = str.ToCharArray();
                for (int ii = 0; ii < cc.Length; ii++)
                {
                    arr1.Add("0X" + Convert.ToInt32(cc[ii]).ToString("X", CultureInfo.InvariantCulture));
                }
                // A three-character id gets a zero octet, so every id spans the four octets the
                // decoder reads.
                if (cc.Length == 3)
                {
                    arr1.Add("0X00");
                }
                param = configParam[str];
                // The length octet counts the four id octets, itself and the data octets. Example:
                // 6 data octets give 11, written "0x0b".
                arr1.Add(DecToHex(param.Count() + 5));
                foreach (string parmameterValue in param)
                {
                    // Each data octet is an 8-character binary string. Example: BaseToDecimal
                    // turns "00110000" into 48, and DecToHex writes it as "0x30".
                    arr1.Add(DecToHex(BaseToDecimal(parmameterValue, 2)));
                }
                int j = 0;
                if (metaData == null)
                {
                    throw new SynapseBufferMetaDataLoadingFailedException("Meta file deserialization failed");

                }
                foreach (SynapseVersion sv in metaData.SynapseVersions)
                {

                    j++;
                    if (sv.Version.Equals(version))
                    {
                        // Two octets are kept back for the cable count and the zero octet that
                        // SynapseBufferBuilder inserts. Example: with MaxBufferSize 64 the entries
                        // may use at most 62 octets.
                        if (arr1.Count + 2 <= sv.MaxBufferSize) // the cable count and reserved octets come first
                            break;
                        else
                            throw new BufferEncodingFailedException("Invalid Synapse Buffer Size: " + (arr1.Count + 2));
                    }
                    else
                    {
                        // j reaches the count only when the last version also failed to match.
                        if (j == metaData.SynapseVersions.Count)
                        {
                            arr1 = null;
                            throw new UnsupportedVersionException("Unsupported Version: " + version);
                        }
                    }
                }
            }
            return arr1;
        }

        /// <summary>
        /// To Identify and assign the configuration values to the picked header.
        /// </summary>
        /// <param name="dict">To Contain all the configuration values.</param>
        /// <param name="lengthOfTheCableEntery">To contain the length of each device.</param>
        /// <param name="version">To contain the metadata version</param>
        /// <param name="cableConfigParameterCategory">To contain all the configuration categories</param>
        /// <returns>Dictionary containing all the configuration values to the picked header.</returns>
        private Dictionary<string, List<string>> ParametersOfParticularType(Dictionary<string, List<string>> dict, Dictionary<string, int>
            lengthOfTheCableEntery, string version, Dictionary<int, string> cableConfigParameterCategory)
        {
            SynapseBufferMetaData metaData = MetaObject;
            List<string> parameterIds;
            List<string> cableBuffer = new List<string>();
            Dictionary<string, List<string>> configParam = new Dictionary<string, List<string>>();
            // dict maps each chosen cable id to the parameter IDs placed in it, stored as strings.
            foreach (string key in dict.Keys)
            {
                int j = 0;
                parameterIds = dict[key];
                foreach (SynapseVersion sv in metaData.SynapseVersions)
                {
                    j++;
                    if (sv.Version.Equals(version))
                    {
                        foreach (SynapseCable sc in sv.SynapseCables)
                        {
                            if (sc.Id == key)
                            {
                                // The key is always present because GetSynapseBuffer adds the
                                // cable id to dict and to this dictionary together.
                                int lengthOfCable = lengthOfTheCableEntery[key];
                                cableBuffer = ListOfStringBuffer(parameterIds, sc, lengthOfCable, cableConfigParameterCategory);
                                // Only the first cable with a matching id is added; the break
                                // inside this check ends the cable scan.
                                if (!configParam.ContainsKey(sc.Id))
                                {
                                    configParam.Add(sc.Id, cableBuffer);
                                    break;
                                }
                            }
                        }
                        // The matching version ends the version scan for this cable.
                        break;
                    }
                    else
                    {
                        // j reaches the count only when the last version also failed to match.
                        if (j == metaData.SynapseVersions.Count)
                        {
                            configParam = null;
                            throw new UnsupportedVersionException("Unsupported Version: " + version);
                        }
                    }
                }
            }
            return configParam;
        }


        /// <summary>
        /// Splits the buffer text, validates it, and groups its octets into cable entries keyed by
        /// their four id characters. Each key maps to the entry's data octets, kept as the original
        /// hex strings.
        /// </summary>
        private Dictionary<string, List<string>> DecodedBufferString(string HexBufferString, string version)
        {
            SynapseBufferMetaData metaData = MetaObject;
            Dictionary<string, List<string>> decodedBufferString = new Dictionary<string, List<string>>();
            // Splitting on single spaces turns repeated, leading or trailing spaces into empty
            // tokens.
            string[] SynapseArrBuffer = HexBufferString.Split(' ');
            if (SynapseArrBuffer.Contains(string.Empty) || SynapseArrBuffer.Contains(null))
            {
                // The loop stops before the last token, so an empty last token is not reported
                // here and is left to the per-token conversion below.
                for (int i = 0; i < SynapseArrBuffer.Length - 1; i++)
                {
                    if (string.IsNullOrEmpty(SynapseArrBuffer[i]))
                    {
                        throw new BufferDecodingFailedException("Invalid Synapse String: Index after " + i);
                    }
                }
            }
            // A token may hold only hex digits and x or X, so both "0xA3" and "A3" pass.
            // Convert.ToInt32 with base 16 accepts an optional 0x or 0X prefix.
            Regex r = new Regex("[^a-fA-F0-9xX ]");
            foreach (string item in SynapseArrBuffer)
            {
                bool result = r.IsMatch(item);
                if (result)
                {
                    throw new BufferDecodingFailedException("Invalid Synapse String: " + item);
                }
                int val = Convert.ToInt32(item, 16);
                // Every octet must be at most 255. Example: "0x1FF" is rejected.
                if (val > 255)
                {
                    throw new BufferDecodingFailedException("Invalid Hex String :" + item);
                }
            }
            // The token count must equal the matching version's MaxBufferSize. If no version
            // matches, no length check is made.
            foreach (SynapseVersion s in metaData.SynapseVersions)
            {
                if (s.Version.Equals(version))
                    if (SynapseArrBuffer.Length != s.MaxBufferSize)
                    {
                        throw new BufferDecodingFailedException("Invalid length of the Synapse Buffer Entered:" + SynapseArrBuffer.Length + " and the  original size is  " + s.MaxBufferSize);
                    }
            }

            // Octet 0 holds the number of cable entries, and octet 1 is skipped. Octets after the
            // last entry, such as the zero padding, are never read, because only cableCount
            // entries are parsed.
            int cableCount = Convert.ToInt32(SynapseArrBuffer[0], 16);
            List<string> ConfigParameterCategory = new List<string>();
            for (int i = 2; i < SynapseArrBuffer.Length; i++) // the first two octets are the cable count and a reserved byte
            {
                ConfigParameterCategory.Add(SynapseArrBuffer[i]);
            }

            for (int i = 0; i < cableCount; i++)
            {
                // Octet 4 of the remaining list is the entry's length octet, which counts the 4 id
                // octets, itself and the data octets, as the encoder writes it.
                int lenghtOfCable = Convert.ToInt32(ConfigParameterCategory[4], 16);
                List<string> lengthOfTheBufferArray = new List<string>();
                int z = 0;
                string str = string.Empty;
                foreach (string item in ConfigParameterCategory)
                {
                    // Octets 0 to 3 are converted to characters and joined into the key. A zero
                    // octet becomes '\0', which the callers trim.
                    if ((z == 0 || z == 1 || z == 2 || z == 3)
                        && (item != "0x00" || item != "0X00"))
                    {
                        int no = Convert.ToInt32(item, 16);
                        str = str + char.ConvertFromUtf32(no);
                    }
                    else if (z != 4)
                    {
                        // Octet 4 is skipped, and every later octet up to the entry length is
                        // data. Example: a length of 0x0B gives 11 octets, of which 6 are data.
                        lengthOfTheBufferArray.Add(item);
                    }
                    z++;
                    if (z == lenghtOfCable)
                    {
                        // Add throws if two entries carry the same id.
                        decodedBufferString.Add(str, lengthOfTheBufferArray);
                        // The consumed entry is removed, so on the next pass the next entry's id
                        // again sits at octets 0 to 3 and its length at octet 4.
                        ConfigParameterCategory.RemoveRange(0, z);
                        break;
                    }
                }
            }
            return decodedBufferString;
        }
        #endregion

        #region  Helper Methods
        /// <summary>
        /// The list of string buffer.
        /// </summary>
        /// <param name="parameterIds">The IDs of the parameters to set</param>
        /// <param name="sc">The synapse cable.</param>
        /// <param name="lengthOfTheCableType">The length of cables to be added.</param>
        /// <param name="CableConfigParamCategory"> The para details.</param>
        /// <returns>List of buffer string.</returns>
        private static List<string> ListOfStringBuffer(List<string> parameterIds, SynapseCable sc, int lengthOfTheCableType, Dictionary<int, string> CableConfigParamCategory)
        {
            List<string> _buffer1 = new List<string>();
            string joinBuffer = " ";
            int returnTryParse = 0;
            int parameterId = 0;
            bool res = false;
            // Builds the data octets of one cable as 8-character binary strings, most significant
            // bit first, and writes each placed parameter's value into its bit field.
            for (int k = 0; k < 8; k++)
            {
                joinBuffer += "0";
            }
            _buffer1.Clear();

            // To initialize the entire buffer to 0
            for (int i = 0; i < lengthOfTheCableType; i++)
            {
                // Every octet starts as "00000000", so fields that are not written stay zero.
                _buffer1.Add(joinBuffer.Trim(' '));
            }

            foreach (string parameterIdText in parameterIds)
            {
                foreach (SynapseParameter sp in sc.SynapseParameters)
                {
                    // parameterIds holds the IDs placed by GetSynapseBuffer, stored as strings;
                    // they are parsed back to match against this cable's parameters.
                    res = int.TryParse(parameterIdText, out returnTryParse);
                    parameterId = res ? returnTryParse : 0;

                    if (sp.ID == parameterId)
                    {
                        int byte1 = sp.StartByteIndex;  // index of the byte holding the parameter
                        int byte1Position = sp.StartBitOffset;// start position bit within that byte
                        int NumberOfBits = sp.LengthInBits;// number of bits taken from the start position

                        // Values were checked earlier to be digits within the range of the field.
                        int parameterValue = int.Parse(CableConfigParamCategory[parameterId], CultureInfo.InvariantCulture);
                        string[] buff1 = new string[8];
                        // A zero value leaves the octet unchanged, which keeps parameter 45001 at
                        // zero while its cable still gets an entry. In that case the scan
                        // continues over the cable's remaining parameters without effect.
                        if (parameterValue != 0)
                        {
                            // buff1 holds exactly NumberOfBits bits, least significant first.
                            buff1 = IntToBinary(parameterValue, NumberOfBits);
                            int j = 0;
                            // The existing octet is read back, so the fields of several parameters
                            // sharing one octet are combined. It is reversed to
                            // least-significant-first order to line up with buff1.
                            string buffer1 = _buffer1[byte1];
                            // changed the buffer reading from the bufferString.
                            char[] bufferTrim = buffer1.Trim(' ').ToCharArray();
                            char[] myBuffer = new char[bufferTrim.Length];
                            int o = 0;
                            for (int i = bufferTrim.Length - 1; i >= 0; i--)
                            {
                                myBuffer[o] = bufferTrim[i];
                                o++;
                            }
                            char[] ch1 = new char[8];
                            // Bits offset through offset + length - 1 are overwritten. Example:
                            // value 3 with offset 4 and length 3 writes 1, 1, 0 into positions 4,
                            // 5, 6 of "00000000", giving "00110000" (0x30), the same as 3 << 4.
                            for (int i = byte1Position; i < byte1Position + NumberOfBits; i++)
                            {
                                ch1 = buff1[j].ToCharArray();
                                myBuffer[i] = ch1[0];
                                j++;
                                if (j == NumberOfBits)
                                {
                                    break;
                                }
                            }
                            // After reading do the reverse process to make the output string to buffer string
                            joinBuffer = "";
                            // Reversing back restores the most-significant-first form that
                            // HexBufferBuilder parses.
                            for (int i = myBuffer.Length - 1; i >= 0; i--)
                            {
                                joinBuffer = joinBuffer + myBuffer[i];
                            }

                            // byte1 is always within the list, because the entry length is at
                            // least the highest used byte index plus one.
                            _buffer1.RemoveAt(byte1);
                            // The updated byte is put back at its index
                            _buffer1.Insert(byte1, joinBuffer);

                            // Only the first cable parameter with this ID is written.
                            break;
                        }
                    }
                }
            }
            return _buffer1;
        }

        /// <summary>
        /// The int to binary.
        /// </summary>
        /// <param name="data">The integer value of the entered parameter value.</param>
        /// <param name="numBits">The number of bits.</param>
        /// <returns>The binary value in the respective index of the cable buffer.</returns>
        private static string[] IntToBinary(int data, int numBits)
        {
            // Zero bits is rejected. This ApplicationException reaches the generic catch of the
            // public methods.
            if (numBits == 0)
            {
                throw new ApplicationException("Can't initialize bits when number of bits is 0,Exception Ocurred While Converting Integer To Binary,Conversion Failed.");
            }
            if (data < 0)
            {
                // A negative value is shifted by 2^numBits to its two's-complement pattern in
                // numBits bits. Example: -1 with 4 bits becomes 15, "1111".
                data = data + Convert.ToInt32(Math.Pow(2, numBits));
            }
            string[] bits = new string[numBits];
            string[] bit = new string[numBits];
            int i = 0;
            // The mask starts at the top bit, so bits holds the value most significant first. Bits
            // above numBits are dropped; for example, 300 in 8 bits keeps only 44.
            int mask = Convert.ToInt32(Math.Pow(2, (numBits - 1)));
            for (int j = numBits - 1; j >= 0; j--)
            {
                if ((data & mask) > 0)
                { bits[i] = "1"; }
                else
                { bits[i] = "0"; };
                i++;
                mask >>= 1;//bit shift right
            }
            int count = 0;
            // The copy reverses the order, so element 0 of the result is the least significant
            // bit. Example: 4 in 4 bits is "0100" most significant first and returns 0, 0, 1, 0,
            // with the 1 at index 2 for bit 2.
            for (int j = bits.Length - 1; j >= 0; j--)
            {
                bit[count] = bits[j];
                count++;
            }
            count = 0;
            return bit;
        }

        /// <summary>
        /// The decimal to hexadecimal.
        /// </summary>
        /// <param name="num">The integer value of the buffer.</param>
        /// <returns>The hexadecimal value.</returns>
        private static string DecToHex(int num)
        {
            string strDecValue = "";
            try
            {
                // The x2 format gives at least two lowercase hex digits. Two digits get a "0x"
                // prefix (11 becomes "0x0b"), and three or four digits are returned without one
                // (300 becomes "12c"). More digits, such as the eight of a negative number, give
                // an empty string. Data octets, built from 8 binary digits, are at most 255 and
                // always take the first form.
                string tempHex = string.Format(CultureInfo.InvariantCulture, "{0:x2}", num);
                char[] hexTemp = tempHex.ToCharArray();
                if (hexTemp.Length == 4)
                {
                    strDecValue = tempHex;
                }
                else if (hexTemp.Length == 3)
                {
                    strDecValue = tempHex;
                }
                else if (hexTemp.Length == 2)
                {
                    strDecValue = "0x" + tempHex;
                }
            }
            catch (FormatException)
            {
                strDecValue = "0x00";
                throw new FormatException("Hexadecimal format not matching");
            }
            return strDecValue;
        }

        /// <summary>
        /// Converting binary value to decimal value. 
        /// </summary>
        /// <param name="sBase">The binary value.</param>
        /// <param name="numbase">Number Base</param>
        /// <returns>The decimal value .</returns>
        private static int BaseToDecimal(string sBase, int numbase)
        {
            char[] hexDigits = { 'A', 'B', 'C', 'D', 'E', 'F' };
            int[] digitValues = { 10, 11, 12, 13, 14, 15 };
            int total = 0;
            int digit;
            int baseNumber = 1;
            string strHex = "";
            // Letter digits are looked up only when numbase is above 10; in this file the method
            // is called only with base 2.
            if (numbase > 10)
            {
                for (int i = 0; i < hexDigits.Length; i++)
                {
                    strHex += hexDigits.GetValue(i).ToString();
                }
            }
            // Digits are read from the right with a running place value. Example: "101" in base 2
            // gives 1*1 + 0*2 + 1*4 = 5, and an empty string gives 0.
            for (int pos = sBase.Length - 1; pos >= 0; pos--)
            {
                string str = sBase[pos].ToString(CultureInfo.InvariantCulture);
                // Only uppercase A to F are treated as letter digits; any other character is taken
                // as its code minus '0'.
                if (str.IndexOfAny(hexDigits) >= 0)
                {
                    digit = digitValues[strHex.IndexOf(sBase[pos])];
                }
                else
                {
                    digit = sBase[pos] - '0';
                }
                total += digit * baseNumber;
                baseNumber *= numbase;
            }
            return total;
        }

        /// <summary>
        /// Collects the parameter IDs from every cable of every version and rejects any requested
        /// ID that is not among them; an empty list passes.
        /// </summary>
        private void CheckTheValidityOfConfigParaDictionary(List<int> cableConfigParameterCategory)
        {
            SynapseBufferMetaData metaData = MetaObject;
            List<int> paraId = new List<int>();

            foreach (SynapseVersion sv in metaData.SynapseVersions)
            {
                foreach (SynapseCable sc in sv.SynapseCables)
                {
                    foreach (SynapseParameter sp in sc.SynapseParameters)
                    {
                        paraId.Add(sp.ID);
                    }
                }
            }
            foreach (int i in cableConfigParameterCategory)
            {
                if (!paraId.Contains(i))
                {
                    throw new BufferDecodingFailedException("Unsupported Parameter Id : " + i);
                }
            }
        }

        /// <summary>
        /// Validates an encoding request against the matching version only. Each supplied value
        /// must be non-empty, consist of digits only and be below 2^LengthInBits of its parameter,
        /// and every key must be a parameter ID of that version.
        /// </summary>
        private void CheckTheValidityOfConfigParaDictionary(Dictionary<int, string> cableConfigParameterCategory, string version)
        {
            List<int> paraId = new List<int>();
            SynapseBufferMetaData metaData = MetaObject;

            bool res = false;
            int value = 0;
            int parsedValue = 0;

            foreach (SynapseVersion sv in metaData.SynapseVersions)
            {
                if (sv.Version.Equals(version))
                {
                    foreach (SynapseCable sc in sv.SynapseCables)
                    {
                        foreach (SynapseParameter sp in sc.SynapseParameters)
                        {
                            paraId.Add(sp.ID);
                            // condition to check Numbers
                            if (cableConfigParameterCategory.ContainsKey(sp.ID))
                            {
                                if (string.IsNullOrEmpty(cableConfigParameterCategory[sp.ID]))
                                {
                                    throw new BufferEncodingFailedException("Invalid value : parameter id " + sp.ID + "=" + cableConfigParameterCategory[sp.ID]);
                                }
                                // Digits only means no sign, spaces or decimal point, so "-1" or "
                                // 5" is rejected.
                                Regex r = new Regex("[^0-9]");
                                res = r.IsMatch(cableConfigParameterCategory[sp.ID]);
                                if (res)
                                {
                                    throw new BufferEncodingFailedException("Invalid Synapse Parameter Value: " + sp.ID + " = " + cableConfigParameterCategory[sp.ID]);
                                }
                                // A digit string too large for an int fails TryParse and counts as
                                // 0, so it passes the range check.
                                res = int.TryParse(cableConfigParameterCategory[sp.ID], out parsedValue);
                                parsedValue = res ? parsedValue : 0;
                                // Checks the maximum length of the binary value of parameter
                                value = (int)Math.Pow(2, sp.LengthInBits);
                                if (parsedValue >= value)
                                {
                                    throw new BufferEncodingFailedException("Invalid Synapse Parameter Value for this codec: " + sp.ID + "=" + parsedValue + " exceeds 8 bits");
                                }
                            }
                        }
                    }
                    // Only the first matching version is used.
                    break;
                }
            }
            // With an unknown version no IDs were collected, so any key is reported as
            // unsupported; an empty dictionary passes.
            foreach (int i in cableConfigParameterCategory.Keys)
            {
                if (!paraId.Contains(i))
                {
                    throw new BufferEncodingFailedException("Unsupported Parameter Id : " + i);
                }
            }
        }
        #endregion
    }
}
