using System;
using System.Windows.Forms;

namespace GlobalUtils
{
	//some general options kept with this class
	public class GeneralOptions : Options
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public Boolean AutoStart;
		public Boolean FullScreen = true;

		public GeneralOptions(string productName): base(productName)
		{
		}

		public GeneralOptions(Form form, string productName):base(productName)
		{
			X = form.Location.X;
			Y = form.Location.Y;
			Width = form.Width;
			Height = form.Height;
			FullScreen = form.WindowState == FormWindowState.Maximized;
		}
		public override void Save()
		{
			Save(TextHelper.DecodeBase64("WAA="), X);
			Save(TextHelper.DecodeBase64("WQA="), Y);
			Save(TextHelper.DecodeBase64("VwBpAGQAaAB0AA=="), Width);
			Save(TextHelper.DecodeBase64("¨×¨"), Height);
			Save(TextHelper.DecodeBase64("QQB1AHQAbwBTAHQAYQByAHQA"), AutoStart);
			Save(TextHelper.DecodeBase64("Ó×óîøÔÙ"), FullScreen);
		}
		
		public override void Load()
		{
			Load(ref X, TextHelper.DecodeBase64("WAA="));
			Load(ref Y, TextHelper.DecodeBase64("WQA="));
			Load(ref Width, TextHelper.DecodeBase64("×ùä×¼Ö½¤ß¾¨"));
			Load(ref Height, TextHelper.DecodeBase64("¨×¨"));
			Load(ref AutoStart, TextHelper.DecodeBase64("QQB1AHQAbwBTAHQAYQByAHQA"));
			Load(ref FullScreen, TextHelper.DecodeBase64("Ó×óîøÔÙ"));
		}
	}
}
