/*
 * Outgoing protocol requests. SetWriter hands in the IValueWriter sink, and SendVariable pairs a
 * short id with an IValue that can write itself through its SendValue.
 */
using QuavaRel.MenuProtocol.SAL;

namespace QuavaRel.MenuProtocol.BL.Protocol
{
	internal interface IMessageSender
	{
		void SetWriter(IValueWriter writer);
		void SendLinkOrButtonActivted(ushort id, int type);
		void SendVariable(short id, IValue value);
		void SendLoginInfo(byte accessLevel, string user, string passWord, byte activeLevel);
		void SendHostInfo();
		void SendLanguageRequest(string language);
		void LogOut();
	}
}
