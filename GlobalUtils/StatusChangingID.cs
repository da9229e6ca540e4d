using System;

namespace GlobalUtils
{
	[Flags]
	public enum StatusChangingID
	{
		UpdatePercents = 1,
		Failure = 2,
		StartDownload = 4,
		ConectionClosed = 8,
		Fallen = 16,

		//the names that FileDownloader raises
		Failed = Failure,
		Downloaded = ConectionClosed
	}
}
