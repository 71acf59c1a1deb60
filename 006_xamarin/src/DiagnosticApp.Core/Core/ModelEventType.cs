/*
 * Public model event kinds, numbered 0 through 8 with no gaps and no duplicate values.
 */
using System;

namespace QuavaRel.MenuProtocol.EventArgs
{
	public enum ModelEventType
	{
		RefreshAllLines = 0,
		RefreshButtons = 1,
		LogInFailed = 2,
		RefreshStatus = 3,
		ConnectionLost = 4,
		LogInSucceed = 5,
		RefreshOneLine = 6,
		UpdateValueException = 7,
		SetLanguageResult = 8
	}
}
