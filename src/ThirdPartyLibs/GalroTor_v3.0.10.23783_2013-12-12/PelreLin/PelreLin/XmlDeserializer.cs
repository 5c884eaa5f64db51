/*
 * Turns an XML meta file into a SynapseBufferMetaData tree of versions, cables and parameters.
 * Deserialize finds every SynapseVersion element under the root, reads its MaxBufferSize and
 * SynapseCables children, then each cable's Name, BufferSize and SynapseParameters. It builds each
 * level's collection from the bottom up before wrapping it in its parent object. Numbers that do
 * not parse fall back to defaults instead of failing, and a missing file gives null rather than an
 * exception.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace PelreLin {
	internal static class XmlDeserializer {
		
	#region "De Serializer and Instantiation"

		/// <summary>
        ///  Reads the Synapse buffer meta file and builds the meta data from it
		/// </summary>
		/// <param name="SynapseBufferMetaFile">XML File Location</param>
		/// <returns>Returns the SynapseBufferMetaData</returns>
		internal static SynapseBufferMetaData Deserialize(string SynapseBufferMetaFile) {
			SynapseBufferMetaData syna = null;
			try {
				string verxml = string.Empty;
				SynapseParameter sparm;
				SynapseCable scable;
				SynapseVersion Sver;
				string ScableID = string.Empty;
				string Scablename = string.Empty;
				int BufSize = 0;
				int ParmID = 0;
				string SParmname = string.Empty;
				int StartByte = 0;
				int BitOff = 0;
				int Len = 0;
				int MaxBuf = 0;
				int intParmID = 0;
				bool bResult = false;
				Collection<SynapseVersion> svs;
				Collection<SynapseParameter> sps = new Collection<SynapseParameter>();
				Collection<SynapseCable> scs = new Collection<SynapseCable>();
				XmlDocument doc = new XmlDocument();
				// With a null resolver, Load does not fetch external DTDs or entities that the
				// file refers to.
				doc.XmlResolver = null;
				// When the file does not exist, this block is skipped and the method returns null.
				if (File.Exists(SynapseBufferMetaFile)) {
					doc.Load(SynapseBufferMetaFile);
					XmlElement rootnode = doc.DocumentElement;
					if (rootnode.LocalName != "SynapseBufferMetaData") {
                        throw new SynapseBufferMetaDataLoadingFailedException(String.Concat("Invalid Meta File!,"
                            , "Exception Ocurred Because The Xml File Cannot Be Read,"
                            , "Meta File Deserialization Failed,please contact the help desk."));
					}
					// GetElementsByTagName searches all descendants, not only direct children, so
					// SynapseVersion elements nested deeper under the root are also collected.
					XmlNodeList xlistver = rootnode.GetElementsByTagName("SynapseVersion");

					if (xlistver.Count < 1) {
                        throw new SynapseBufferMetaDataLoadingFailedException(String.Concat("No Synapse version definitions available!,"
                            , "Exception Ocurred Because The Xml File Cannot Be Read,"
                            , "Meta File Deserialization Failed,please contact the help desk."));
					}
					svs = new Collection<SynapseVersion>();

					foreach (XmlNode xver in xlistver) {
						verxml = string.IsNullOrEmpty(xver.Attributes["version"].InnerText) ? string.Empty : xver.Attributes["version"].InnerText;
						// These are reset for each version so values from the previous version do
						// not carry over; a version with no MaxBufferSize gets 0, and one with no
						// SynapseCables gets an empty collection.
						MaxBuf = 0;
						scs = new Collection<SynapseCable>();
						foreach (XmlNode Xsver in xver.ChildNodes) {
							switch (Xsver.LocalName) {
								case "MaxBufferSize":
									int len;
									bResult = Int32.TryParse(Xsver.InnerText, out len);
									// An element whose text does not parse, such as "abc", gives
									// 80, while a version that lacks the element keeps 0.
									MaxBuf = bResult ? len : 80;
									break;
								case "SynapseCables":
									XmlNodeList Caxml = Xsver.ChildNodes;
									// The collection is replaced here, so if a version has two
									// SynapseCables elements only the last one's cables are kept.
									scs = new Collection<SynapseCable>();
									foreach (XmlNode Cbxml in Caxml) {
										// Only elements named SynapseCable are turned into cables;
										// other child nodes such as comments or whitespace are
										// skipped.
										if (Cbxml.LocalName.Equals("SynapseCable")) {
											ScableID = string.IsNullOrEmpty(Cbxml.Attributes["ID"].InnerText) ? string.Empty : Cbxml.Attributes["ID"].InnerText;
											Scablename = string.Empty;
											BufSize = 0;
											sps = new Collection<SynapseParameter>();
											foreach (XmlNode Cblxml in Cbxml.ChildNodes) {
												switch (Cblxml.LocalName) {
													case "Name":
														Scablename = Cblxml.InnerText;
														break;

													case "BufferSize":
														int Bsize;
														bResult = Int32.TryParse(Cblxml.InnerText, out Bsize);
														// A BufferSize that does not parse gives 8, but a
														// cable with no BufferSize element keeps 0.
														BufSize = bResult ? Bsize : 8;
														break;
													case "SynapseParameters":
														sps = new Collection<SynapseParameter>();
														foreach (XmlNode Pmxml in Cblxml.ChildNodes) {
															if (Pmxml.LocalName.Equals("SynapseParameter")) {
																bResult = Int32.TryParse(Pmxml.Attributes["ID"].InnerText, out intParmID);
																// A parameter ID that does not parse becomes 0, so
																// several such parameters share ID 0.
																ParmID = bResult ? intParmID : 0;
																SParmname = string.Empty;
																StartByte = BitOff = Len = 0;
																foreach (XmlNode Pmlxml in Pmxml.ChildNodes) {
																	switch (Pmlxml.LocalName) {
																		case "Name":
																			SParmname = Pmlxml.InnerText;
																			break;
																		case "StartByteIndex":
																			int intStbyte;
																			bResult = Int32.TryParse(Pmlxml.InnerText, out intStbyte);
																			StartByte = bResult ? intStbyte : 0;
																			break;
																		case "StartBitOffset":
																			int intBitOff;
																			bResult = Int32.TryParse(Pmlxml.InnerText, out intBitOff);
																			BitOff = bResult ? intBitOff : 0;
																			break;

																		case "LengthInBits":
																			int intLenBits;
																			bResult = Int32.TryParse(Pmlxml.InnerText, out intLenBits);
																			Len = bResult ? intLenBits : 0;
																			break;
																	}
																}
																// For StartByteIndex 2 and LengthInBits "x", this
																// gives StartByte 2, BitOff 0 and Len 0.
																sparm = new SynapseParameter(SParmname, StartByte, BitOff
																	, Len, ParmID);
																sps.Add(sparm);
															}
														}
														break;
												}
											}
											// The cable is built only after all of its children
											// are read, so the order of Name, BufferSize and
											// SynapseParameters in the file does not matter.
											scable = new SynapseCable(Scablename, ScableID, BufSize, sps);
											scs.Add(scable);
										}
									}
									break;
							}
						}
						Sver = new SynapseVersion(verxml, scs, MaxBuf);
						svs.Add(Sver);
					}
					syna = new SynapseBufferMetaData(svs);
				}
			} catch (SynapseBufferMetaDataLoadingFailedException) {
				// Only this exception type is caught, and it is rethrown with one general message,
				// which replaces the more specific text about the root name or the missing
				// versions. Other exceptions, such as an XmlException from Load, pass out
				// unchanged.
				syna = null;
				throw new SynapseBufferMetaDataLoadingFailedException("Exception Ocurred Because The Xml File Cannot Be Read,Meta File Deserialization Failed,please contact the help desk.");
			}
			return syna;
		}


	#endregion

	}
}
