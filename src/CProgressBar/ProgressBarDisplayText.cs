/*
 * Declares two display modes, Percentage and CustomText, as an enum.
 */
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace CProgressBar
{
	public enum ProgressBarDisplayText
	{
		Percentage,
		CustomText,
	}
}
