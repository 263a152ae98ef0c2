/*
 * Carries one friend entry: a serial number, a name, a face type, and online and invite-accepted
 * flags. The empty constructor leaves Name null, the numbers zero and both flags false, while the
 * JSON constructor sets all five.
 */
namespace GMProtocol.DataType
{
	using System;
	using Newtonsoft.Json;

	public class FriendInfo {
		public FriendInfo() {
		}

		[JsonConstructor]
		public FriendInfo(UInt64	pSerialNum,		string	pName,		UInt16	pFaceType,		bool	pIsOnline,		bool	pIsInviteAccepted) {
			SerialNum			= pSerialNum;
			Name				= pName;
			FaceType			= pFaceType;
			IsOnline			= pIsOnline;
			IsInviteAccepted	= pIsInviteAccepted;
		}

		public UInt64 SerialNum { get; set; }
		public string Name { get; set; }
		public UInt16 FaceType { get; set; }
		public bool IsOnline { get; set; }
		public bool IsInviteAccepted { get; set; }
	}
}
