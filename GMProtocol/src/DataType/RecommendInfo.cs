/*
 * Carries one recommendation entry of serial number, name and face type. The parameterless
 * constructor leaves Name null and the numbers zero, and the JSON constructor sets all three.
 */
namespace GMProtocol.DataType
{
	using System;
	using Newtonsoft.Json;

	public class RecommendInfo {
		public RecommendInfo() {
		}

		[JsonConstructor]
		public RecommendInfo(UInt64	pSerialNum,		string	pName,		UInt16	pFaceType) {
			SerialNum		= pSerialNum;
			Name			= pName;
			FaceType		= pFaceType;
		}

		public UInt64 SerialNum { get; set; }
		public string Name { get; set; }
		public UInt16 FaceType { get; set; }
	}
}
