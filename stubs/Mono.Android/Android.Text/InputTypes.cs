// Stand-in for Android.Text.InputTypes.
using System;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		ClassNumber = 2,
		ClassPhone = 3,
		NumberFlagSigned = 4096,
		NumberFlagDecimal = 8192,
		TextFlagCapSentences = 16384,
		TextFlagMultiLine = 131072,
		TextFlagNoSuggestions = 524288,
		TextVariationPassword = 128,
		TextVariationEmailAddress = 32
	}
}
