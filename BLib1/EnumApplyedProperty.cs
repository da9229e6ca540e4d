namespace BLib1
{
	//the properties of a download row that DownloadStatusManager.ApplyProperty applies
	public enum EnumApplyedProperty
	{
		Title,
		Percent,
		ResumSupport,
		Status,
		TotalSize,
		SizeLeft,
		DownloadedSize,
		Speed,
		YouTubeUrl,
		SaveAs,
		VideoUrl,
		ElapsedTime,
		TimeLeft
	}
}
