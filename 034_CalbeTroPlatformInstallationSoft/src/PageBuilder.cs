/*
 * Generates complete XHTML page strings for a software update UI shown in a Windows Forms
 * WebBrowser, with one page for each stage: checking, choosing, downloading, validating,
 * installing, errors, settings and confirmation. Every public Build...Page method empties the
 * single shared StringBuilder, runs one private page builder and returns the builder's text, so
 * the buffer only ever holds the latest page and calls must not overlap. Each private page builder
 * calls BuildStart (doctype, head, the full embedded stylesheet, title, body open), appends a
 * banner and content elements whose ids match the stylesheet rules, then calls BuildEnd. The
 * WebBrowser property has to be assigned before any page is built, because every page reads its
 * major version to choose how PNG images are drawn. Helper methods turn second counts and
 * percentages into rounded display labels and progress image names.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Collections.Generic;

using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
	/// <summary>
	/// Builds HTML pages to display the UI.
	/// </summary>
	public class PageBuilder
	{
		// CHANGEREQ-7983: Declare download rates as constants rather than magic numbers
		private const double df56KRate = 57958.4; // 56kb/s modem
		/// <summary>
		/// 512 * 1024 is evaluated in integer arithmetic as 524288 and then stored as a double;
		/// like the other two rates it is used as bits per second by CalculateDownloadTime.
		/// </summary>
		private const double dfBroadBandRate = 512 * 1024; // 512kb/s
		/// <summary>
		/// 1.544e+06 is 1,544,000 bits per second, the fastest of the three rates, so it always
		/// gives the shortest of the three estimates on the details page.
		/// </summary>
		private const double dfT1Rate = 1.544e+06; // 1.544Mbit/s

		/// <summary>
		/// Scheme for the Software Updates.
		/// </summary>
		public const string SUT = "sut:";

		/// <summary>
		/// Scheme and data flag for the error string.
		/// </summary>
		public const string ERROR = "error:";

		/// <summary>
		/// Backing field for Builder; stays null until Builder is first read, and afterwards holds
		/// the one buffer that every page is written into.
		/// </summary>
		private StringBuilder _oBuilder;

		#region private properties

		/// <summary>
		/// Gets/Sets the string builder used to build the HTML pages.
		/// </summary>
		private StringBuilder Builder
		{
			// Creates the buffer lazily on first access, so no constructor is needed and every
			// Append call made through this property has a non-null target.
			get
			{
				if (_oBuilder == null)
				{
					_oBuilder = new StringBuilder();
				}
				return _oBuilder;
			}
			// Replacing the buffer drops whatever page text was held in the previous one; the
			// public page methods clear the buffer in place instead of using this setter.
			set
			{
				_oBuilder = value;
			}
		}

		#endregion private properties

		#region public properties

		/// <summary>
		/// Gets/Sets the web browser used to display the pages.
		/// </summary>
		public System.Windows.Forms.WebBrowser WebBrowser
		{
			// Every page builder reads Version.Major from this value, so it must be assigned
			// before any Build...Page call; otherwise those reads throw a NullReferenceException.
			get
			{
				return _oWebBrowser;
			}
			set
			{
				_oWebBrowser = value;
			}
		}

		#endregion public properties

		/// <summary>
		/// Holds the browser whose version decides, on every page, between plain img elements and
		/// filter-drawn div elements for the PNG images.
		/// </summary>
		private System.Windows.Forms.WebBrowser _oWebBrowser;

		#region private methods (non html methods)

		/// <summary>
		/// Converts a path to a URL.
		/// </summary>
		/// <param name="strPath">The path to convert.</param>
		/// <returns>The converted URL.</returns>
		private string ConvertPathToURL(string strPath)
		{
			// Only swaps backslashes for forward slashes, e.g. C:\Res\Shield32.png becomes
			// C:/Res/Shield32.png; no scheme is prepended and no characters are escaped, so the
			// result is still the local path written with slashes.
			string strURL = strPath.Replace("\\", "/");
			return strURL;
		}

		/// <summary>
		/// Converts a value to text for display inside the html.
		/// </summary>
		/// <param name="oValue">The value to convert.</param>
		/// <returns>The html encoded text.</returns>
		private static string EncodeText(object oValue)
		{
			// Convert.ToString turns a null object into an empty string, so a missing ticket field
			// renders as nothing; HtmlEncode then escapes characters such as <, > and & so that
			// ticket and error text appear as text rather than being read as markup.
			return WebUtility.HtmlEncode(Convert.ToString(oValue));
		}

		#endregion private methods (non html methods)

		#region public methods

		/// <summary>
		/// Calculates the time string to display to the user as a string.
		/// </summary>
		/// <param name="dtTime">Number of seconds.</param>
		/// <returns>The time string to displayed to the user.</returns>
		public string CalculateTimeString(double dtTime)
		{
			string strTime = string.Empty;
			// An infinite estimate, such as a division by 0.0, yields an empty label here instead
			// of reaching Convert.ToInt32, which throws an OverflowException for infinity.
			if (double.IsInfinity(dtTime))
			{
				strTime = "";
			}
			else
			{
				// Convert.ToInt32 rounds to the nearest integer with ties going to the even value,
				// so 5.4 becomes 5 and shows 5 seconds, while 5.6 becomes 6 and shows 10 seconds.
				int iTime = Convert.ToInt32(dtTime);

				// Each band maps a range of seconds to one rounded label: 10-second steps up to a
				// minute, 30-second steps up to ten minutes, one-minute steps to 20 minutes,
				// 5-minute steps to an hour, 10-minute steps to two hours, then whole hours and
				// days. Bands exclude their lower bound and include their upper one, so 15 shows
				// 10 seconds and 16 shows 20 seconds.
				if ((iTime >= 0) && (iTime <= 5))
				{
					// Zero also lands in this band, so even an instant transfer is shown as 5
					// seconds rather than 0.
					strTime = string.Format(Properties.Resources.TimeSeconds, 5);
				}
				else if ((iTime > 5) && (iTime <= 15))
				{
					strTime = string.Format(Properties.Resources.TimeSeconds, 10);
				}
				else if ((iTime > 15) && (iTime <= 25))
				{
					strTime = string.Format(Properties.Resources.TimeSeconds, 20);
				}
				else if ((iTime > 25) && (iTime <= 35))
				{
					strTime = string.Format(Properties.Resources.TimeSeconds, 30);
				}
				else if ((iTime > 35) && (iTime <= 45))
				{
					strTime = string.Format(Properties.Resources.TimeSeconds, 40);
				}
				else if ((iTime > 45) && (iTime <= 55))
				{
					strTime = string.Format(Properties.Resources.TimeSeconds, 50);
				}
				else if ((iTime > 55) && (iTime <= 65))
				{
					// Every value from 56 to 65 seconds gives the one-minute resource, which is
					// used as it is with no format argument.
					strTime = Properties.Resources.TimeOneMinute;
				}
				else if ((iTime > 65) && (iTime <= 105))
				{
					// This band covers 66 to 105 seconds, wider than the 10-second bands before it
					// and the 30-second bands after it, and every value in it is shown as one
					// minute 30 seconds.
					strTime = string.Format(Properties.Resources.TimeOneMinuteAndSeconds, 30);
				}
				else if ((iTime > 105) && (iTime <= 135))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 2);
				}
				else if ((iTime > 135) && (iTime <= 165))
				{
					// From here up to ten minutes the labels alternate between whole minutes and
					// minutes-and-30-seconds, each band 30 seconds wide and centred on its label,
					// e.g. 136 to 165 seconds centres on 150 and shows 2 minutes 30.
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 2, 30);
				}
				else if ((iTime > 165) && (iTime <= 195))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 3);
				}
				else if ((iTime > 195) && (iTime <= 225))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 3, 30);
				}
				else if ((iTime > 225) && (iTime <= 255))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 4);
				}
				else if ((iTime > 255) && (iTime <= 285))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 4, 30);
				}
				else if ((iTime > 285) && (iTime <= 315))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 5);
				}
				else if ((iTime > 315) && (iTime <= 345))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 5, 30);
				}
				else if ((iTime > 345) && (iTime <= 375))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 6);
				}
				else if ((iTime > 375) && (iTime <= 405))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 6, 30);
				}
				else if ((iTime > 405) && (iTime <= 435))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 7);
				}
				else if ((iTime > 435) && (iTime <= 465))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 7, 30);
				}
				else if ((iTime > 465) && (iTime <= 495))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 8);
				}
				else if ((iTime > 495) && (iTime <= 525))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 8, 30);
				}
				else if ((iTime > 525) && (iTime <= 555))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 9);
				}
				else if ((iTime > 555) && (iTime <= 585))
				{
					strTime = string.Format(Properties.Resources.TimeMinutesAndSeconds, 9, 30);
				}
				else if ((iTime > 585) && (iTime <= 615))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 10);
				}
				else if ((iTime > 615) && (iTime <= 690))
				{
					// Above ten minutes the half-minute labels stop; 616 to 690 seconds is shown
					// as 11 minutes, and the later bands are 60 seconds wide and centred on their
					// label, e.g. 691 to 750 centres on 720 and shows 12 minutes.
					strTime = string.Format(Properties.Resources.TimeMinutes, 11);
				}
				else if ((iTime > 690) && (iTime <= 750))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 12);
				}
				else if ((iTime > 750) && (iTime <= 810))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 13);
				}
				else if ((iTime > 810) && (iTime <= 870))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 14);
				}
				else if ((iTime > 870) && (iTime <= 930))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 15);
				}
				else if ((iTime > 930) && (iTime <= 990))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 16);
				}
				else if ((iTime > 990) && (iTime <= 1050))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 17);
				}
				else if ((iTime > 1050) && (iTime <= 1110))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 18);
				}
				else if ((iTime > 1110) && (iTime <= 1170))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 19);
				}
				else if ((iTime > 1170) && (iTime <= 1230))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 20);
				}
				else if ((iTime > 1230) && (iTime <= 1650))
				{
					// Minutes now advance in fives: 1231 to 1650 seconds shows 25 minutes, and
					// each later band is 300 seconds wide up to the one-hour label, e.g. 1651 to
					// 1950 centres on 1800 and shows 30 minutes.
					strTime = string.Format(Properties.Resources.TimeMinutes, 25);
				}
				else if ((iTime > 1650) && (iTime <= 1950))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 30);
				}
				else if ((iTime > 1950) && (iTime <= 2250))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 35);
				}
				else if ((iTime > 2250) && (iTime <= 2550))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 40);
				}
				else if ((iTime > 2550) && (iTime <= 2850))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 45);
				}
				else if ((iTime > 2850) && (iTime <= 3150))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 50);
				}
				else if ((iTime > 3150) && (iTime <= 3450))
				{
					strTime = string.Format(Properties.Resources.TimeMinutes, 55);
				}
				else if ((iTime > 3450) && (iTime <= 3750))
				{
					// 3451 to 3750 seconds gives the one-hour resource, which takes no format
					// argument.
					strTime = Properties.Resources.TimeOneHour;
				}
				else if ((iTime > 3750) && (iTime <= 4500))
				{
					// The argument is the number of minutes added to one hour; bands are 600
					// seconds wide and centred on each 10-minute mark, e.g. 4501 to 5100 seconds
					// centres on 4800 and shows one hour 20.
					strTime = string.Format(Properties.Resources.TimeOneHourAndMinutes, 10);
				}
				else if ((iTime > 4500) && (iTime <= 5100))
				{
					strTime = string.Format(Properties.Resources.TimeOneHourAndMinutes, 20);
				}
				else if ((iTime > 5100) && (iTime <= 5700))
				{
					strTime = string.Format(Properties.Resources.TimeOneHourAndMinutes, 30);
				}
				else if ((iTime > 5700) && (iTime <= 6300))
				{
					strTime = string.Format(Properties.Resources.TimeOneHourAndMinutes, 40);
				}
				else if ((iTime > 6300) && (iTime <= 6900))
				{
					strTime = string.Format(Properties.Resources.TimeOneHourAndMinutes, 50);
				}
				else if ((iTime > 6900) && (iTime <= 7500))
				{
					// 6901 to 7500 seconds is shown as 2 hours through the TimeHours resource,
					// which takes the hour count as its argument.
					strTime = string.Format(Properties.Resources.TimeHours, 2);
				}
				else if ((iTime > 7500) && (iTime <= 12600))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 3);
				}
				else if ((iTime > 12600) && (iTime <= 16200))
				{
					// From 4 hours on each band is 3600 seconds wide and centred on its hour, e.g.
					// 12601 to 16200 seconds centres on 14400 and shows 4 hours, up to 24 hours at
					// 88200.
					strTime = string.Format(Properties.Resources.TimeHours, 4);
				}
				else if ((iTime > 16200) && (iTime <= 19800))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 5);
				}
				else if ((iTime > 19800) && (iTime <= 23400))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 6);
				}
				else if ((iTime > 23400) && (iTime <= 27000))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 7);
				}
				else if ((iTime > 27000) && (iTime <= 30600))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 8);
				}
				else if ((iTime > 30600) && (iTime <= 34200))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 9);
				}
				else if ((iTime > 34200) && (iTime <= 37800))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 10);
				}
				else if ((iTime > 37800) && (iTime <= 41400))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 11);
				}
				else if ((iTime > 41400) && (iTime <= 45000))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 12);
				}
				else if ((iTime > 45000) && (iTime <= 48600))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 13);
				}
				else if ((iTime > 48600) && (iTime <= 52200))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 14);
				}
				else if ((iTime > 52200) && (iTime <= 55800))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 15);
				}
				else if ((iTime > 55800) && (iTime <= 59400))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 16);
				}
				else if ((iTime > 59400) && (iTime <= 63000))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 17);
				}
				else if ((iTime > 63000) && (iTime <= 66600))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 18);
				}
				else if ((iTime > 66600) && (iTime <= 70200))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 19);
				}
				else if ((iTime > 70200) && (iTime <= 73800))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 20);
				}
				else if ((iTime > 73800) && (iTime <= 77400))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 21);
				}
				else if ((iTime > 77400) && (iTime <= 81000))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 22);
				}
				else if ((iTime > 81000) && (iTime <= 84600))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 23);
				}
				else if ((iTime > 84600) && (iTime <= 88200))
				{
					strTime = string.Format(Properties.Resources.TimeHours, 24);
				}
				else if ((iTime > 88200) && (iTime <= 174600))
				{
					// 88201 to 174600 seconds, roughly one to two days, shows the one-day resource
					// with no argument.
					strTime = Properties.Resources.TimeOneDay;
				}
				else if ((iTime > 174600) && (iTime <= 261000))
				{
					strTime = string.Format(Properties.Resources.TimeDays, 2);
				}
				else
				{
					// Anything above 261000 seconds gets the TimeLonger resource, and so does any
					// negative count, because it matches none of the bands above.
					strTime = Properties.Resources.TimeLonger;
				}
			}

			return strTime;
		}

		/// <summary>
		/// Calculates the image name to display to the user
		/// based on the percentage of the file transferred.
		/// </summary>
		/// <param name="iPercentageComplete">The percentage of the file transferred.</param>
		/// <returns>The progress image name to display to the user.</returns>
		public string CalculateImageName(int iPercentageComplete)
		{
			string strImageName = string.Empty;

			// Each 10-point step picks the next of eleven images, progress0.png to progress10.png;
			// e.g. 47 percent gives progress4.png and 99 gives progress9.png.
			if ((iPercentageComplete >= 0) && (iPercentageComplete < 10))
			{
				strImageName = "progress0.png";
			}
			else if ((iPercentageComplete >= 10) && (iPercentageComplete < 20))
			{
				strImageName = "progress1.png";
			}
			else if ((iPercentageComplete >= 20) && (iPercentageComplete < 30))
			{
				strImageName = "progress2.png";
			}
			else if ((iPercentageComplete >= 30) && (iPercentageComplete < 40))
			{
				strImageName = "progress3.png";
			}
			else if ((iPercentageComplete >= 40) && (iPercentageComplete < 50))
			{
				strImageName = "progress4.png";
			}
			else if ((iPercentageComplete >= 50) && (iPercentageComplete < 60))
			{
				strImageName = "progress5.png";
			}
			else if ((iPercentageComplete >= 60) && (iPercentageComplete < 70))
			{
				strImageName = "progress6.png";
			}
			else if ((iPercentageComplete >= 70) && (iPercentageComplete < 80))
			{
				strImageName = "progress7.png";
			}
			else if ((iPercentageComplete >= 80) && (iPercentageComplete < 90))
			{
				strImageName = "progress8.png";
			}
			else if ((iPercentageComplete >= 90) && (iPercentageComplete < 100))
			{
				strImageName = "progress9.png";
			}
			else
			{
				// 100 and anything above it reach this branch, and so does any negative
				// percentage, because it fails every range test above.
				strImageName = "progress10.png";
			}

			return strImageName;
		}

		/// <summary>
		/// Calculates the download time..
		/// </summary>
		/// <param name="dfFilesize">The size of the file in bytes.</param>
		/// <param name="dfDownloadRate">The speed of the download in bits per second.</param>
		/// <returns>The download time in seconds.</returns>
		private int CalculateDownloadTime(double dfFilesize, double dfDownloadRate)
		{
			// Converts the byte count to bits so it matches the per-second bit rates defined at
			// the top of the class.
			double dfBitsize = dfFilesize * 8;
			// Worked example: a 1,048,576-byte file is 8,388,608 bits, which takes about 144.7 s
			// at df56KRate, exactly 16 s at dfBroadBandRate and about 5.4 s at dfT1Rate.
			double dfTime = dfBitsize / dfDownloadRate;

			// Rounded to whole seconds by Convert.ToInt32, so the three estimates in the example
			// above become 145, 16 and 5.
			return Convert.ToInt32(dfTime);
		}

		#endregion public methods

		#region html methods

		/// <summary>
		/// Builds the html document type prolog.
		/// </summary>
		private void BuildDocType()
		{
			// Emits the XHTML 1.0 Transitional doctype as the very first text of every page; a
			// doctype at the start makes the browser use standards mode rather than quirks mode
			// when it applies the positions and widths below.
			Builder.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
		}

		/// <summary>
		/// Builds the html start tag.
		/// </summary>
		private void BuildHTMLStart()
		{
			// The root element declares the XHTML namespace to match the doctype written just
			// before it.
			Builder.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
		}

		/// <summary>
		/// Builds the html end tag.
		/// </summary>
		private void BuildHTMLEnd()
		{
			Builder.Append("</html>");
		}

		/// <summary>
		/// Builds the start header tag.
		/// </summary>
		private void BuildHeaderStart()
		{
			Builder.Append("<head>");
		}

		/// <summary>
		/// Builds the title of the document.
		/// </summary>
		/// <param name="strTitle">The title of the document.</param>
		private void BuildTitle(string strTitle)
		{
			// The title is appended without EncodeText; the public page methods pass only fixed
			// strings such as "Service Error".
			Builder.Append("<title>" + strTitle + "</title>");
		}

		/// <summary>
		/// Builds the start style tag.
		/// </summary>
		private void BuildStyleStart()
		{
			// Opens the single style block that BuildStyle fills with the rules used by all of the
			// pages.
			Builder.Append("<style type=\"text/css\">");
		}

		/// <summary>
		/// Builds the end style tag.
		/// </summary>
		private void BuildStyleEnd()
		{
			Builder.Append("</style>");
		}

		/// <summary>
		/// Builds the style for the body.
		/// </summary>
		private void BuildBodyStyle()
		{
			// Sets the base font and colours that the positioned elements inherit unless their own
			// rule overrides them, e.g. errortext2 turns grey with #808080.
			Builder.Append("body");
			Builder.Append("{");
			Builder.Append("font-family: tahoma;");
			Builder.Append("color: black;");
			Builder.Append("background-color: white;");
			Builder.Append("margin: 0px 0px 0px 0px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the banner container.
		/// </summary>
		private void BuildBannerContainerStyle()
		{
			// Draws the grey strip behind every page heading, from 12px to 582px across and from
			// 15px to 55px down; the heading text and the shield image are both placed on top of
			// it.
			Builder.Append("#bannercontainer");
			Builder.Append("{");
			Builder.Append("position: absolute;");
			Builder.Append("top:15px;");
			Builder.Append("left:12px;");
			Builder.Append("width:570px;");
			Builder.Append("height:40px; ");
			Builder.Append("background-color:#C8C8C8;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the banner text.
		/// </summary>
		private void BuildBannerTextStyle()
		{
			// Positioned relative inside the banner container, so its 15px offsets move the
			// heading text down and right from the container's top-left corner.
			Builder.Append("#bannertext");
			Builder.Append("{");
			Builder.Append("position: relative;");
			Builder.Append("top:15px;");
			Builder.Append("left:15px;");
			Builder.Append("width:100%; ");
			Builder.Append("color:black;");
			Builder.Append("font-size:12pt;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the banner image.
		/// </summary>
		private void BuildBannerImageStyle()
		{
			// z-index 10 keeps the shield image drawn above the banner strip it overlaps; its box,
			// 540 to 572px across and 19 to 51px down, lies inside the strip.
			Builder.Append("#bannerimage");
			Builder.Append("{");
			Builder.Append("position: absolute;");
			Builder.Append("top:19px;");
			Builder.Append("left:540px;");
			Builder.Append("width:32px;");
			Builder.Append("height:32px;");
			Builder.Append("z-index: 10;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the progress image container.
		/// </summary>
		private void BuildProgressImageContainerStyle()
		{
			// Used only on the checking page, to hold the animated progress image 130px from the
			// top, below the banner.
			Builder.Append("#progressimagecontainer");
			Builder.Append("{");
			Builder.Append("position: absolute;");
			Builder.Append("top:130px;");
			Builder.Append("left:170px;");
			Builder.Append("width:225;");
			Builder.Append("height:20px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the progress image.
		/// </summary>
		private void BuildProgressImageStyle()
		{
			Builder.Append("#progressimage");
			Builder.Append("{");
			Builder.Append("position: relative;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the div used to wrap the update table.
		/// </summary>
		private void BuildUpdateTableContainerStyle()
		{
			// Fixed at 100px tall with overflow:auto, so a long list of update rows scrolls inside
			// this box instead of pushing the text beneath it; the box starts at 80px, just below
			// the banner, and ends at 180px.
			Builder.Append("#updatetablecontainer");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:20px;");
			Builder.Append("width:563px;");
			Builder.Append("height:100px;");
			Builder.Append("overflow:auto;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the update table.
		/// </summary>
		private void BuildUpdateTableStyle()
		{
			// The table is 525px wide inside the 563px container, leaving 38px on the right where
			// a vertical scrollbar appears once the rows overflow.
			Builder.Append("#updatetable");
			Builder.Append("{");
			Builder.Append("border:0px;");
			Builder.Append("width:525px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the update table checkbox column.
		/// </summary>
		private void BuildUpdateCheckboxStyle()
		{
			// Fixes the checkbox column at 20px so the remaining width goes to the name, reference
			// and Details columns.
			Builder.Append(".updatecheckbox");
			Builder.Append("{");
			Builder.Append("width:20px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the update table product id column.
		/// </summary>
		private void BuildUpdateProductIDStyle()
		{
			Builder.Append(".updateproductid");
			Builder.Append("{");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the update table reference column.
		/// </summary>
		private void BuildUpdateReferenceStyle()
		{
			// Shows the reference column in the grey #808080 also used for the details values,
			// error text 2 and the option texts.
			Builder.Append(".updatereference");
			Builder.Append("{");
			Builder.Append("color:#808080;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the update table details column.
		/// </summary>
		private void BuildUpdateDetailsStyle()
		{
			// The Details link column takes 10% of the 525px table, about 52px.
			Builder.Append(".updatedetails");
			Builder.Append("{");
			Builder.Append("width:10%;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the div used to wrap the details table.
		/// </summary>
		private void BuildDetailsTableContainerStyle()
		{
			// 300px tall with overflow:auto, three times the update table box, so a long
			// description on the details page scrolls within this box.
			Builder.Append("#detailstablecontainer");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:25px;");
			Builder.Append("width:557px;");
			Builder.Append("height:300px;");
			Builder.Append("overflow:auto;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the details table.
		/// </summary>
		private void BuildDetailsTableStyle()
		{
			// The 510px table leaves 47px of the 557px container free on the right.
			Builder.Append("#detailstable");
			Builder.Append("{");
			Builder.Append("border:0px;");
			Builder.Append("width:510px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the details table label column.
		/// </summary>
		private void BuildDetailsLabelStyle()
		{
			// Labels take 10% of the row and align right and to the top, so each sits beside the
			// first line of a value that may wrap over several lines.
			Builder.Append(".detailslabel");
			Builder.Append("{");
			Builder.Append("width:10%;");
			Builder.Append("vertical-align:top;");
			Builder.Append("text-align: right;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the details table value column.
		/// </summary>
		private void BuildDetailsValueStyle()
		{
			// Values take the other 90%, justified, with 10px bottom padding separating the rows
			// and 5px left padding separating them from the label.
			Builder.Append(".detailsvalue");
			Builder.Append("{");
			Builder.Append("width:90%;");
			Builder.Append("text-align: justify;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("padding-left: 5px;");
			Builder.Append("padding-bottom: 10px;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download image container.
		/// </summary>
		private void BuildDownloadImageContainerStyle()
		{
			// Holds the progress bar image and the percentage, 140px down and 200px in; used by
			// the transferring and validating pages.
			Builder.Append("#downloadimagecontainer");
			Builder.Append("{");
			Builder.Append("position: absolute;");
			Builder.Append("top:140px;");
			Builder.Append("left:200px;");
			Builder.Append("width:225;");
			Builder.Append("height:20px;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download image.
		/// </summary>
		private void BuildDownloadImageStyle()
		{
			Builder.Append("#downloadimage");
			Builder.Append("{");
			Builder.Append("position: relative;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download percentage.
		/// </summary>
		private void BuildDownloadPercentageStyle()
		{
			// Shifted up 5px and right 5px from where it would otherwise flow after the bar image.
			Builder.Append("#downloadpercentage");
			Builder.Append("{");
			Builder.Append("position: relative;");
			Builder.Append("top:-5px;");
			Builder.Append("left:5px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the install text.
		/// </summary>
		private void BuildInstallTextStyle()
		{
			// Same box as downloadtext and text1 (top 80px, left 26px, 555px wide); the pages
			// shown use only one of these at a time, so they do not stack.
			Builder.Append("#installtext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the install progress text.
		/// </summary>
		private void BuildInstallProgressTextStyle()
		{
			// Shares its 210px position with downloadtimeremaining; the installing page uses this
			// one and the download pages use the other.
			Builder.Append("#installprogresstext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:210px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download text.
		/// </summary>
		private void BuildDownloadTextStyle()
		{
			Builder.Append("#downloadtext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download time remaining.
		/// </summary>
		private void BuildDownloadTimeRemainingStyle()
		{
			// Holds the per-update progress line (index, total and time label) on the transferring
			// page and a second copy of the validating message on the validating page.
			Builder.Append("#downloadtimeremaining");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:210px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the shutdown warning.
		/// </summary>
		private void BuildShutdownWarningStyle()
		{
			// Placed at 190px, below the update table box that ends at 180px, and used only when
			// the install list is shown without its error prompt.
			Builder.Append("#shutdownwarning");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:190px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for error text 1.
		/// </summary>
		private void BuildErrorText1Style()
		{
			// Starts at left 70px, leaving room for the 32px error image placed at left 26px (26
			// to 58px).
			Builder.Append("#errortext1");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:87px;");
			Builder.Append("left:70px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for error text 2.
		/// </summary>
		private void BuildErrorText2Style()
		{
			// Sits 125px down, under the main error description, and holds the advice line in
			// grey.
			Builder.Append("#errortext2");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:125px;");
			Builder.Append("left:70px;");
			Builder.Append("width:540px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the error details.
		/// </summary>
		private void BuildErrorDetailsStyle()
		{
			// Hidden by default with visibility:hidden while still taking up its 500 by 65px box;
			// the error codes, URIs and log text written into it are in the markup but not
			// displayed unless this style is changed at run time.
			Builder.Append("#errordetails");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:160px;");
			Builder.Append("left:70px;");
			Builder.Append("width:500px;");
			Builder.Append("height:65px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("overflow:auto;");
			Builder.Append("visibility:hidden;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the error image.
		/// </summary>
		private void BuildErrorImageStyle()
		{
			// Same size and z-index as the banner image, placed to the left of the error text so
			// errortext1 starts just after it.
			Builder.Append("#errorimage");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:32px;");
			Builder.Append("height:32px;");
			Builder.Append("z-index: 10;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for text 1.
		/// </summary>
		private void BuildText1Style()
		{
			// text1 is the first paragraph on the no-updates, cancelled and installation-complete
			// pages.
			Builder.Append("#text1");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for confirmation text 1.
		/// </summary>
		private void BuildConfirmationText1Style()
		{
			Builder.Append("#confirmationtext1");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:545px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for text 2.
		/// </summary>
		private void BuildText2Style()
		{
			// text2 sits 30px below text1 (110px against 80px) and carries the second paragraph on
			// the cancelled pages.
			Builder.Append("#text2");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:110px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the download failure details.
		/// </summary>
		private void BuildDownloadFailureDetailsStyle()
		{
			// Same position as text2, 110px down and 26px in.
			Builder.Append("#downloadfailuredetails");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:110px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the error details for an install.
		/// </summary>
		private void BuildInstallErrorTextStyle()
		{
			// installerrortext and downloaderrortext both sit at 200px, below the update table
			// box, and hold the prompt resources shown when a list page is rebuilt with bShowError
			// true.
			Builder.Append("#installerrortext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:200px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the error details for a download.
		/// </summary>
		private void BuildDownloadErrorTextStyle()
		{
			Builder.Append("#downloaderrortext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:200px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings checkbox.
		/// </summary>
		private void BuildResetSettingsStyle()
		{
			// The checkbox sits at 123px and its label in the next rule at 125px and 43px in, so
			// the 20px box and its text line up on one row.
			Builder.Append("#resetsettings");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:123px;");
			Builder.Append("left:20px;");
			Builder.Append("width:20px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings checkbox text.
		/// </summary>
		private void BuildResetSettingsTextStyle()
		{
			Builder.Append("#resetsettingstext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:125px;");
			Builder.Append("left:43px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings automatic text.
		/// </summary>
		private void BuildAutomaticStyle()
		{
			// Heading above options A to C at 80px; the options step down 40px each (100, 140,
			// 180px), with their texts 1px lower and 20px further right.
			Builder.Append("#automatic");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:80px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings option A.
		/// </summary>
		private void BuildOptionAStyle()
		{
			Builder.Append("#optiona");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:100px;");
			Builder.Append("left:22px;");
			Builder.Append("width:20px;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings option A text.
		/// </summary>
		private void BuildOptionATextStyle()
		{
			Builder.Append("#optionatext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:101px;");
			Builder.Append("left:42px;");
			Builder.Append("width:525px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		///  Builds the style for the settings option B.
		/// </summary>
		private void BuildOptionBStyle()
		{
			Builder.Append("#optionb");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:140px;");
			Builder.Append("left:22px;");
			Builder.Append("width:20px;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings option B text.
		/// </summary>
		private void BuildOptionBTextStyle()
		{
			Builder.Append("#optionbtext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:141px;");
			Builder.Append("left:42px;");
			Builder.Append("width:533px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		///  Builds the style for the settings option C.
		/// </summary>
		private void BuildOptionCStyle()
		{
			Builder.Append("#optionc");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:180px;");
			Builder.Append("left:22px;");
			Builder.Append("width:20px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings option C text.
		/// </summary>
		private void BuildOptionCTextStyle()
		{
			Builder.Append("#optionctext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:181px;");
			Builder.Append("left:42px;");
			Builder.Append("width:533px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings manual text.
		/// </summary>
		private void BuildManualStyle()
		{
			// Second heading at 240px, above option D at 260px, which belongs to the same radio
			// group as A to C.
			Builder.Append("#manual");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:240px;");
			Builder.Append("left:26px;");
			Builder.Append("width:555px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		///  Builds the style for the settings option D.
		/// </summary>
		private void BuildOptionDStyle()
		{
			Builder.Append("#optiond");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:260px;");
			Builder.Append("left:22px;");
			Builder.Append("width:20px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style for the settings option D text.
		/// </summary>
		private void BuildOptionDTextStyle()
		{
			Builder.Append("#optiondtext");
			Builder.Append("{");
			Builder.Append("position:absolute;");
			Builder.Append("top:261px;");
			Builder.Append("left:42px;");
			Builder.Append("width:533px;");
			Builder.Append("font-size: 10pt;");
			Builder.Append("font-family: Tahoma;");
			Builder.Append("color:#808080;");
			Builder.Append("}");
		}

		/// <summary>
		/// Builds the style.
		/// </summary>
		private void BuildStyle()
		{
			// Emits every rule for every page regardless of which elements the page uses, so all
			// pages share one stylesheet and any id added to a page only needs its rule added
			// here.
			BuildStyleStart();

			BuildBodyStyle();

			BuildBannerImageStyle();
			BuildBannerContainerStyle();
			BuildBannerTextStyle();

			BuildProgressImageContainerStyle();
			BuildProgressImageStyle();

			BuildUpdateTableContainerStyle();
			BuildUpdateTableStyle();
			BuildUpdateCheckboxStyle();
			BuildUpdateProductIDStyle();
			BuildUpdateReferenceStyle();
			BuildUpdateDetailsStyle();

			BuildDetailsTableContainerStyle();
			BuildDetailsTableStyle();
			BuildDetailsLabelStyle();
			BuildDetailsValueStyle();

			BuildDownloadImageContainerStyle();
			BuildDownloadImageStyle();
			BuildDownloadTextStyle();
			BuildDownloadErrorTextStyle();
			BuildDownloadTimeRemainingStyle();
			BuildDownloadPercentageStyle();

			BuildInstallTextStyle();
			BuildInstallErrorTextStyle();
			BuildInstallProgressTextStyle();

			BuildErrorImageStyle();
			BuildErrorText1Style();
			BuildErrorText2Style();
			BuildErrorDetailsStyle();

			BuildText1Style();
			BuildText2Style();

			BuildResetSettingsStyle();
			BuildResetSettingsTextStyle();

			BuildAutomaticStyle();
			BuildManualStyle();

			BuildOptionAStyle();
			BuildOptionATextStyle();

			BuildOptionBStyle();
			BuildOptionBTextStyle();

			BuildOptionCStyle();
			BuildOptionCTextStyle();

			BuildOptionDStyle();
			BuildOptionDTextStyle();

			BuildShutdownWarningStyle();
			BuildDownloadFailureDetailsStyle();

			BuildConfirmationText1Style();

			// Closes the style block; the order of rules inside it does not matter, because each
			// selector targets its own id or class.
			BuildStyleEnd();
		}

		/// <summary>
		/// Builds the end header tag.
		/// </summary>
		private void BuildHeaderEnd()
		{
			Builder.Append("</head>");
		}

		/// <summary>
		/// Builds the start body tag.
		/// </summary>
		private void BuildBodyStart()
		{
			Builder.Append("<body>");
		}

		/// <summary>
		/// Builds the end body tag.
		/// </summary>
		private void BuildBodyEnd()
		{
			Builder.Append("</body>");
		}

		/// <summary>
		/// Builds the start of the html page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		private void BuildStart(string strTitle)
		{
			// Order matters: doctype, html, then head holding style and title, then body is opened
			// and left open for the caller's content; BuildEnd must follow to close body and html.
			BuildDocType();

			BuildHTMLStart();

			BuildHeaderStart();
			BuildStyle();
			BuildTitle(strTitle);
			BuildHeaderEnd();

			BuildBodyStart();
		}

		/// <summary>
		/// Builds the end of the html page.
		/// </summary>
		private void BuildEnd()
		{
			BuildBodyEnd();

			BuildHTMLEnd();
		}

		/// <summary>
		/// Builds the checking for updates page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		private void BuildCheckingForUpdates(string strTitle)
		{
			// Each page builder creates a fresh settings helper to find the resources folder
			// holding the images that the page links to.
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			// The animated progress.gif is used only on this page; the other pages use the
			// numbered progress PNGs.
			string strImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "progress.gif"));

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			// Version 7 and later get a plain img tag for the shield; earlier versions get an
			// empty div drawn with the AlphaImageLoader filter, the older Internet Explorer way of
			// showing a PNG with transparency, scaled to the #bannerimage box. Every page repeats
			// this switch.
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			// The heading text goes inside the bannertext span nested in the grey bannercontainer.
			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.CheckingForNewUpdates);
			Builder.Append("</span></div>");
			Builder.Append("<div id=\"progressimagecontainer\">");
			Builder.Append("<img id=\"progressimage\" src=\"" + strImageURL + "\"/>");
			BuildEnd();
		}

		/// <summary>
		/// Builds the found no updates page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		private void BuildFoundNoUpdates(string strTitle,
			ISoftwareUpdateFacade oFacade)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			// Unlike the other headings, this text is written directly into the markup rather than
			// taken from Properties.Resources.
			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">Update check completed</span></div>");

			Builder.Append("<span id=\"text1\">");
			Builder.Append(Properties.Resources.NoNewUpdates);
			Builder.Append("</span>");

			// The resetsettings checkbox is offered only while AutoCheck is false; with automatic
			// checking already on, the page shows the message alone.
			if (oFacade.Settings.AutoCheck == false)
			{
				Builder.Append("<input id=\"resetsettings\" type=\"checkbox\" /><span id=\"resetsettingstext\">");
				Builder.Append(Properties.Resources.AutomaticallyCheckForUpdates);
				Builder.Append("</span>");
			}

			BuildEnd();
		}

		/// <summary>
		/// Builds the found updates to transfer page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <param name="bShowError">Show error flag</param>
		private void BuildFoundUpdatesToTransfer(string strTitle,
			ISoftwareUpdateFacade oFacade,
			bool bShowError)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdatesAvailableDownload);
			Builder.Append("</span></div>");

			// The count covers all tickets, not only those in Transfer state, so the table markup
			// is emitted even when no ticket passes the filter below, and is then left without
			// rows.
			if (oFacade.SoftwareUpdateTickets.Count > 0)
			{
				Builder.Append("<div id=\"updatetablecontainer\">");
				Builder.Append("<table id=\"updatetable\">");

                foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in oFacade.SoftwareUpdateTickets.Values)
				{
                    // Only tickets waiting to be transferred get a row; tickets in other states
                    // stay in the dictionary but are not listed.
                    if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.Transfer)
					{
						Builder.Append("<tr>");
						// The checkbox id is the ticket ID, so a box in the page corresponds to
						// exactly one ticket.
						Builder.Append("<td class=\"updatecheckbox\"><input id=\"" + oSoftwareUpdateTicket.ID + "\" type=\"checkbox\"");

						// On the first showing every box starts checked; when the page is rebuilt
						// with bShowError true, the boxes start unchecked and the select prompt
						// appears below the table.
						if (bShowError == false)
						{
							Builder.Append("checked=\"checked\"");
						}

						Builder.Append("/></td>");
						Builder.Append("<td class=\"updateproductid\">" + EncodeText(oSoftwareUpdateTicket.FriendlyName) + "</td>");
						Builder.Append("<td class=\"updatereference\">update: " + EncodeText(oSoftwareUpdateTicket.UpdateID) + "</td>");
						// The Details link's target is the SUT prefix followed by the ticket ID.
						Builder.Append("<td class=\"updatedetails\"><a href=\"" + SUT + oSoftwareUpdateTicket.ID + "\">");
						Builder.Append(Properties.Resources.Details);
						Builder.Append("</a></td>");
						Builder.Append("</tr>");
					}
				}
				Builder.Append("</table>");
				Builder.Append("</div>");

				// The prompt sits inside the Count > 0 block, so it appears only when the tickets
				// dictionary is not empty.
				if (bShowError == true)
				{
					Builder.Append("<span id=\"downloaderrortext\">");
					Builder.Append(Properties.Resources.SelectUpdates);
					Builder.Append("</span>");
				}
			}

			BuildEnd();
		}

		/// <summary>
		/// Builds the update details page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oSoftwareUpdateTicket">The ticket containing the update details.</param>
		private void BuildUpdateDetails(string strTitle,
			ISoftwareUpdateTicket oSoftwareUpdateTicket)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			// Divides the byte size by 1024 for the kilobyte line, which is formatted through the
			// SizeKBytes resource.
			double dfFileSize = oSoftwareUpdateTicket.Filesize / 1024;
			string strFileSize = string.Format(Properties.Resources.SizeKBytes, dfFileSize);
			// All three estimates use the same byte size at the three fixed rates; e.g. 1,048,576
			// bytes gives 145, 16 and 5 seconds, shown as 2 minutes 30, 20 seconds and 5 seconds.
			int iI56KDownloadTime = CalculateDownloadTime(oSoftwareUpdateTicket.Filesize, df56KRate);
			int iBroadBandDownloadTime = CalculateDownloadTime(oSoftwareUpdateTicket.Filesize, dfBroadBandRate);
			int iT1DownloadTime = CalculateDownloadTime(oSoftwareUpdateTicket.Filesize, dfT1Rate);
			// The int estimates are widened to double for CalculateTimeString, whose rounding
			// leaves whole numbers unchanged.
			string strI56KDownloadTime = CalculateTimeString(iI56KDownloadTime);
			string strBroadBandDownloadTime = CalculateTimeString(iBroadBandDownloadTime);
			string strT1DownloadTime = CalculateTimeString(iT1DownloadTime);

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdateDetails);
			Builder.Append("</span></div>");

			Builder.Append("<div id=\"detailstablecontainer\">");
			Builder.Append("<table id=\"detailstable\">");
			Builder.Append("<tr>");
			Builder.Append("<td class=\"detailslabel\">");
			Builder.Append(Properties.Resources.Update);
			Builder.Append("</td>");
			// Ticket text goes through EncodeText; the row labels come from resources and are
			// appended as they are.
			Builder.Append("<td class=\"detailsvalue\">" + EncodeText(oSoftwareUpdateTicket.UpdateID) + "</td>");
			Builder.Append("</tr>");
			Builder.Append("<tr>");
			Builder.Append("<td class=\"detailslabel\">");
			Builder.Append(Properties.Resources.Software);
			Builder.Append("</td>");
			Builder.Append("<td class=\"detailsvalue\">" + EncodeText(oSoftwareUpdateTicket.FriendlyName) + "</td>");
			Builder.Append("</tr>");
			Builder.Append("<tr>");
			Builder.Append("<td class=\"detailslabel\">");
			Builder.Append(Properties.Resources.Size);
			Builder.Append("</td>");
			Builder.Append("<td class=\"detailsvalue\">" + strFileSize + "</td>");
			Builder.Append("</tr>");
			Builder.Append("<tr>");
			Builder.Append("<td class=\"detailslabel\"> ");
			Builder.Append(Properties.Resources.DownloadTime);
			Builder.Append("</td>");
			Builder.Append("<td class=\"detailsvalue\">");
			// One cell holds all three estimates separated by line breaks, in the order modem,
			// broadband, then T1.
			Builder.Append(Properties.Resources.Modem + " - " + strI56KDownloadTime + "<BR/>");
			Builder.Append(Properties.Resources.Broadband + " - " + strBroadBandDownloadTime + "<BR/>");
			Builder.Append(Properties.Resources.T1 + " - " + strT1DownloadTime + "</td>");
			Builder.Append("</tr>");
			Builder.Append("<tr>");
			Builder.Append("<td class=\"detailslabel\">" + Properties.Resources.Description + "</td>");
			// The description row is the last one; the rows are built in the order update,
			// software, size, download time, description.
			Builder.Append("<td class=\"detailsvalue\">" + EncodeText(oSoftwareUpdateTicket.Description) + "</td>");
			Builder.Append("</tr>");

			BuildEnd();
		}

        /// <summary>
        /// Builds the transferring updates page.
        /// </summary>
        /// <param name="strTitle">The title for the page.</param>
        /// <param name="oFacade">The facade to use to build the page.</param>
        /// <param name="oSoftwareUpdateTransferDetails">Th details of the software update transfer.</param>
        private void BuildTransferringUpdates(string strTitle,
            ISoftwareUpdateFacade oFacade,
            ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails,
            int iTransferIndex, int iTransferTotal)
        {
            SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
            string strImageName = string.Empty;
            string strProductName = string.Empty;

            string strResourcesPath = oSettingsHelper.GetResourcesPath();
            string strBackgroundImagePath = Path.Combine(strResourcesPath, "Shield32.png");

            string strDownloadImageURL = string.Empty;
            // Defaults to "0" so the starting page shows 0% before any transfer details exist.
            string strDownloadPercentage = "0";

            // When details are given the page shows the update name, progress image, percentage
            // and progress line; with null details the else branch shows the starting text with
            // progress0.png, 0% and an empty progress line.
            if (oSoftwareUpdateTransferDetails != null)
            {
                // e.g. 63 percent gives progress6.png and the label 63%.
                strImageName = CalculateImageName(oSoftwareUpdateTransferDetails.PercentageComplete);
                strDownloadPercentage = oSoftwareUpdateTransferDetails.PercentageComplete.ToString();
                // strProductName holds the time label computed from TimeTotal, which is passed as
                // the third format argument further down.
                strProductName = CalculateTimeString(oSoftwareUpdateTransferDetails.TimeTotal);
                strDownloadImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, strImageName));

                BuildStart(strTitle);
                if (WebBrowser.Version.Major >= 7)
                {
                    Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImagePath + "\"/>");
                }
                else
                {
                    Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImagePath + "', sizingMethod='scale');\"></div>");
                }

                Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
                Builder.Append(Properties.Resources.DownloadingUpdates);
                Builder.Append("</span></div>");

                Builder.Append("<span id=\"downloadtext\">");
                Builder.Append(Properties.Resources.DownloadingSoftwareUpdate);
                Builder.Append(EncodeText(oSoftwareUpdateTransferDetails.FriendlyName) + "</span>");

                Builder.Append("<div id=\"downloadimagecontainer\">");
                Builder.Append("<img id=\"downloadimage\" src=\"" + strDownloadImageURL + "\"/>");
                Builder.Append("<span id=\"downloadpercentage\"/>" + strDownloadPercentage + "%</span>");
                Builder.Append("</div>");

                Builder.Append("<span id=\"downloadtimeremaining\">");
                // UpdateDownloadProgressFormat receives the transfer index, the transfer total and
                // the time label as format arguments 0, 1 and 2.
                Builder.AppendFormat(Properties.Resources.UpdateDownloadProgressFormat,
                    iTransferIndex, iTransferTotal, strProductName);
                // "</span>" contains no placeholders, so AppendFormat appends it literally.
                Builder.AppendFormat("</span>");

                BuildEnd();
            }
            else
            {
                // CalculateImageName(0) returns progress0.png, the image for the start of the bar.
                strImageName = CalculateImageName(0);
                strDownloadImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, strImageName));

                BuildStart(strTitle);
                if (WebBrowser.Version.Major >= 7)
                {
                    Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImagePath + "\"/>");
                }
                else
                {
                    Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImagePath + "', sizingMethod='scale');\"></div>");
                }

                Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
                Builder.Append(Properties.Resources.DownloadingUpdates);
                Builder.Append("</span></div>");

                Builder.Append("<span id=\"downloadtext\">");
                Builder.Append(Properties.Resources.StartingDownload);
                Builder.Append("</span>");

                Builder.Append("<div id=\"downloadimagecontainer\">");
                Builder.Append("<img id=\"downloadimage\" src=\"" + strDownloadImageURL + "\"/>");
                Builder.Append("<span id=\"downloadpercentage\"/>" + strDownloadPercentage + "%</span>");
                Builder.Append("</div>");

                Builder.Append("<span id=\"downloadtimeremaining\"></span>");

                BuildEnd();
            }
        }

		/// <summary>
        /// Builds the automated transfer cancelled page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
        private void BuildAutomatedTransferCancelled(string strTitle,
			ISoftwareUpdateFacade oFacade)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			// Shares the same start, banner and end sequence as the other pages; only the heading
			// and the two paragraphs differ.
			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.DownloadCancelled);
			Builder.Append("</span></div>");

			// Two paragraphs: text1 at 80px holds CancelConfirmed and text2 at 110px holds
			// KeepUpToDate.
			Builder.Append("<span id=\"text1\">");
			Builder.Append(Properties.Resources.CancelConfirmed);
			Builder.Append("</span>");

			Builder.Append("<span id=\"text2\">");
			Builder.Append(Properties.Resources.KeepUpToDate);
			Builder.Append("</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the error page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <param name="oSoftwareUpdateTicket">The software update ticket containing the error.</param>
		private void BuildError(string strTitle,
			ISoftwareUpdateFacade oFacade,
            ISoftwareUpdateTicket oSoftwareUpdateTicket)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));
			string strErrorImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "error32.png"));

			string strErrorDescription = string.Empty;
			string strText2 = string.Empty;
			string strDetails = string.Empty;

            // With no ticket given, the first ticket in Error state is looked up, searching
            // SoftwareUpdatesToDownload before SoftwareUpdatesToInstall and skipping IDs that have
            // no entry in SoftwareUpdateTickets.
            if (oSoftwareUpdateTicket == null)
			{
                bool bFound = false;
                foreach (Guid g in oFacade.SoftwareUpdatesToDownload)
                {
                    // Checking ContainsKey before indexing keeps IDs that have no ticket from
                    // throwing a KeyNotFoundException.
                    if (oFacade.SoftwareUpdateTickets.ContainsKey(g))
                    {
                        ISoftwareUpdateTicket oNextTicket = oFacade.SoftwareUpdateTickets[g];
                        if (oNextTicket.State == SoftwareUpdateTicketState.Error)
                        {
                            oSoftwareUpdateTicket = oNextTicket;
                            bFound = true;
                            break;
                        }
                    }
                }

                // The install list is searched only if the download list had no ticket in Error
                // state.
                if (!bFound)
                {
                    foreach (Guid g in oFacade.SoftwareUpdatesToInstall)
                    {
                        if (oFacade.SoftwareUpdateTickets.ContainsKey(g))
                        {
                            ISoftwareUpdateTicket oNextTicket = oFacade.SoftwareUpdateTickets[g];
                            if (oNextTicket.State == SoftwareUpdateTicketState.Error)
                            {
                                oSoftwareUpdateTicket = oNextTicket;
                                bFound = true;
                                break;
                            }
                        }
                    }
                }
			}

			// Still null means neither list held a ticket in Error state, so the generic
			// unknown-error text is used with code AUSE099 and no further details.
			if (oSoftwareUpdateTicket == null)
			{
                strErrorDescription = Properties.Resources.UnknownError;
                strText2 = Properties.Resources.ContactCustomerServices;
                strDetails = Properties.Resources.ErrorCode + " = AUSE099" + "<BR/>";
			}
			else if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.TransferFailed)
			{
				// A TransferFailed ticket is reported from the ticket alone, with its URI, without
				// asking the facade for transfer details.
				strErrorDescription = Properties.Resources.DownloadFailed;
				strText2 = Properties.Resources.ContactCustomerServices;
				strDetails = Properties.Resources.ErrorCode + " = AUSE004" + "<BR/>";
				strDetails += Properties.Resources.URI + " = " + EncodeText(oSoftwareUpdateTicket.URI) + "<BR/>";
                // When the SDK log is not empty it is encoded first and its newlines then become
                // <BR/>, so each log line shows on its own row; encoding before the replace keeps
                // the inserted <BR/> tags as markup.
                string strLog = oFacade.GetSDKLogMsg();
                if (strLog.Length > 0)
                {
                    strDetails += EncodeText(strLog).Replace(Environment.NewLine, "<BR/>") + "<BR/>";
                }
            }
			else
			{
                // Any other state, including Error from the search above, looks up the transfer
                // details by ticket ID and chooses the messages from their ErrorCode.
                ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails = oFacade.GetSoftwareUpdateTransferDetails(oSoftwareUpdateTicket.ID);
                switch (oSoftwareUpdateTransferDetails.ErrorCode)
				{
					// Each listed ErrorCode selects a description, an advice text and an AUSE
					// code; unmatched codes fall to the default case.
					case 2149122452:
						strErrorDescription = Properties.Resources.UpdateNotFound;
						strText2 = Properties.Resources.ContactCustomerServices;
						strDetails = Properties.Resources.ErrorCode + " = AUSE002" + "<BR/>";
						strDetails += Properties.Resources.URI + " = " + EncodeText(oSoftwareUpdateTicket.URI);
						break;
					case 2149580816:
						strErrorDescription = Properties.Resources.DownloadFailed;
						strText2 = Properties.Resources.CheckConnection;
						strDetails = Properties.Resources.ErrorCode + " = AUSE003" + "<BR/>";
                        // This case also lists the file size, the percentage complete and the raw
                        // ErrorCode, giving the most detail of any case.
                        strDetails += Properties.Resources.FileSize + " = " + oSoftwareUpdateTicket.Filesize + "<BR/>";
                        strDetails += Properties.Resources.PercentageComplete + " = " + oSoftwareUpdateTransferDetails.PercentageComplete + "<BR/>";
						strDetails += Properties.Resources.DetailedErrorCode + " = " + oSoftwareUpdateTransferDetails.ErrorCode + "<BR/>";
						strDetails += Properties.Resources.DetailedErrorDescription + " = " + EncodeText(oSoftwareUpdateTransferDetails.ErrorDescription);
						break;
					case 2147942512: //Disk Full
                        strErrorDescription = Properties.Resources.DiskFull;
                        // The free-space hint is the ticket's Filesize multiplied by 3, e.g.
                        // 10,000,000 bytes gives 30,000,000 in FreeSpaceFormat.
                        strText2 = string.Format(Properties.Resources.FreeSpaceFormat, (oSoftwareUpdateTicket.Filesize * 3));	//You may need up to x of free disk space
                        strDetails = Properties.Resources.ErrorCode + " = AUSE005" + "<BR/>";
                        strDetails += Properties.Resources.DetailedErrorDescription + " = " 
                            + EncodeText(oSoftwareUpdateTransferDetails.ErrorDescription);
						break; 
					default:
						// The default still shows the raw ErrorCode and the encoded
						// ErrorDescription, so an unlisted code remains visible in the details.
						strErrorDescription = Properties.Resources.UnknownError;
						strText2 = Properties.Resources.ContactCustomerServices;
						strDetails = Properties.Resources.ErrorCode + " = AUSE099" + "<BR/>";
                        strDetails += Properties.Resources.DetailedErrorCode + " = " + oSoftwareUpdateTransferDetails.ErrorCode + "<BR/>";
                        strDetails += Properties.Resources.DetailedErrorDescription + " = " + EncodeText(oSoftwareUpdateTransferDetails.ErrorDescription);
						break;
				}
			}

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.ErrorOccurred);
			Builder.Append("</span></div>");

			// The error icon uses the same version switch as the shield, sized by the #errorimage
			// rule.
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"errorimage\" src=\"" + strErrorImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"errorimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strErrorImageURL + "', sizingMethod='scale');\"></div>");
			}

			// Description and advice are resource strings inserted as they are; strDetails already
			// holds its encoded parts and its <BR/> tags.
			Builder.Append("<span id=\"errortext1\">" + strErrorDescription + "</span>");

			Builder.Append("<span id=\"errortext2\">" + strText2 + "</span>");

			// Goes into errordetails, which the stylesheet hides, so this text is in the page but
			// not displayed by default.
			Builder.Append("<span id=\"errordetails\">" + strDetails + "</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the service error page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oError">The error.</param>
		private void BuildServiceError(string strTitle,
			SoftwareUpdateError oError)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));
			string strErrorImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "error32.png"));

			// The service's own description is encoded once here and appended after
			// DetailedErrorDescription in every case.
			string strText1 = EncodeText(oError.ErrorDescription);
			string strText2 = string.Empty;
			string strDetails = string.Empty;
			string strErrorDescription = string.Empty;

			// Codes 1, 2, 3 and 5 select their own texts and AUSE codes; 99 and any other code
			// share the unknown-error branch.
			switch (oError.ErrorCode)
			{
				case 1:
					strErrorDescription = Properties.Resources.CannotContactService;
					strText2 = Properties.Resources.CheckConnection;
					strDetails = Properties.Resources.ErrorCode + " = AUSE001" + "<BR/>";
					strDetails += Properties.Resources.DetailedErrorDescription + " = " + strText1;
					break;
				case 2:
					strErrorDescription = Properties.Resources.UpdateNotFound;
					strText2 = Properties.Resources.ContactCustomerServices;
					strDetails = Properties.Resources.ErrorCode + " = AUSE002" + "<BR/>";
					strDetails += Properties.Resources.DetailedErrorDescription + " = " + strText1;
					break;
				case 3:
					strErrorDescription = Properties.Resources.DownloadFailed;
					strText2 = Properties.Resources.CheckConnection;
					strDetails = Properties.Resources.ErrorCode + " = AUSE003" + "<BR/>";
					strDetails += Properties.Resources.DetailedErrorDescription + " = " + strText1;
					break;
				case 5:
					// Case 5 leaves strText2 empty, so the errortext2 span is rendered with no
					// text.
					strErrorDescription = Properties.Resources.DiskFull;
					strDetails = Properties.Resources.ErrorCode + " = AUSE005" + "<BR/>";
					strDetails += Properties.Resources.DetailedErrorDescription + " = " + strText1;
					break;
				case 99:
				default:
					strErrorDescription = Properties.Resources.UnknownError;
					strText2 = Properties.Resources.ContactCustomerServices;
					strDetails = Properties.Resources.ErrorCode + " = AUSE099" + "<BR/>";
					strDetails += Properties.Resources.DetailedErrorDescription + " = " + strText1;
					break;
			}

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.ErrorOccurred);
			Builder.Append("</span></div>");

			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"errorimage\" src=\"" + strErrorImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"errorimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strErrorImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<span id=\"errortext1\">" + strErrorDescription + "</span>");

			Builder.Append("<span id=\"errortext2\">" + strText2 + "</span>");

			Builder.Append("<span id=\"errordetails\">" + strDetails + "</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the transfer cancelled page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		private void BuildTransferCancelled(string strTitle,
			ISoftwareUpdateFacade oFacade)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.CancellingDownload);
			Builder.Append("</span></div>");

			// text1 holds CancelChosen and text2 holds SystemDownloadUpdate, in the same two
			// positions as the automated cancel page.
			Builder.Append("<span id=\"text1\">");
			Builder.Append(Properties.Resources.CancelChosen);
			Builder.Append("</span>");

			Builder.Append("<span id=\"text2\">");
			Builder.Append(Properties.Resources.SystemDownloadUpdate);
			Builder.Append("</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the validating updates page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		private void BuildValidatingUpdates(string strTitle)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));
			// Always the full bar, progress10.png, and unlike the transferring page no percentage
			// span is added.
			string strDownloadImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "progress10.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.ValidatingUpdates);
			Builder.Append("</span></div>");

			Builder.Append("<span id=\"downloadtext\">");
			Builder.Append(Properties.Resources.DownloadedAll);
			Builder.Append("</span>");

			Builder.Append("<div id=\"downloadimagecontainer\">");
			Builder.Append("<img id=\"downloadimage\" src=\"" + strDownloadImageURL + "\"/>");
			Builder.Append("</div>");

			Builder.Append("<span id=\"downloadtimeremaining\">");
			// The same ValidatingUpdates resource fills both the banner heading and this line at
			// 210px.
			Builder.Append(Properties.Resources.ValidatingUpdates);
			Builder.Append("</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the found updates to install page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <param name="bShowError">The Show Error flag</param>
		private void BuildFoundUpdatesToInstall(string strTitle,
			ISoftwareUpdateFacade oFacade,
			bool bShowError)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdatesAvailableInstall);
			Builder.Append("</span></div>");

			// As on the transfer page, the count covers every ticket, so the table is emitted even
			// when no ticket is in Installation state.
			if (oFacade.SoftwareUpdateTickets.Count > 0)
			{
				Builder.Append("<div id=\"updatetablecontainer\">");
				Builder.Append("<table id=\"updatetable\">");

				foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in oFacade.SoftwareUpdateTickets.Values)
				{
                    // Lists only tickets in Installation state.
                    if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.Installation)
					{
						//0       1           2         3
						//Select <Product>  Reference Details

						Builder.Append("<tr>");
						// Unlike the transfer list, every install checkbox starts checked, even
						// when bShowError is true.
						Builder.Append("<td class=\"updatecheckbox\"><input id=\"" + oSoftwareUpdateTicket.ID + "\" type=\"checkbox\" checked=\"checked\"/></td>");
						Builder.Append("<td class=\"updateproductid\">" + EncodeText(oSoftwareUpdateTicket.FriendlyName) + "</td>");
						Builder.Append("<td class=\"updatereference\">" + Properties.Resources.Update + " " + EncodeText(oSoftwareUpdateTicket.UpdateID) + "</td>");
						Builder.Append("<td class=\"updatedetails\"><a href=\"" + SUT + oSoftwareUpdateTicket.ID + "\">" + Properties.Resources.Details + "</a></td>");
						Builder.Append("</tr>");
					}
				}
				Builder.Append("</table>");
				Builder.Append("</div>");
			}

			// The error prompt and the shutdown warning exclude each other, and one of them is
			// shown even when no table was built.
			if (bShowError == true)
			{
				Builder.Append("<span id=\"installerrortext\">");
				Builder.Append(Properties.Resources.SelectUpdatesToInstall);
				Builder.Append("</span>");
			}
			else
			{
				Builder.Append("<span id=\"shutdownwarning\">");
				Builder.Append(Properties.Resources.ShutdownWarning);
				Builder.Append("</span>");
			}

			BuildEnd();
		}

		/// <summary>
		/// Builds the found the updates to install after a restart page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		private void BuildFoundUpdatesToInstallAfterShutdown(string strTitle,
			ISoftwareUpdateFacade oFacade)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdatesAvailableInstall);
			Builder.Append("</span></div>");

			// Builds the same table as the install page but adds neither the error prompt nor the
			// shutdown warning.
			if (oFacade.SoftwareUpdateTickets.Count > 0)
			{
				Builder.Append("<div id=\"updatetablecontainer\">");
				Builder.Append("<table id=\"updatetable\">");

                foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in oFacade.SoftwareUpdateTickets.Values)
				{
                    if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.Installation)
					{
						//0       1           2         3
						//Select <Product>  Reference Details

						Builder.Append("<tr>");
						Builder.Append("<td class=\"updatecheckbox\"><input id=\"" + oSoftwareUpdateTicket.ID + "\" type=\"checkbox\" checked=\"checked\"/></td>");
						Builder.Append("<td class=\"updateproductid\">" + EncodeText(oSoftwareUpdateTicket.FriendlyName) + "</td>");
						Builder.Append("<td class=\"updatereference\">" + Properties.Resources.Update + " " + EncodeText(oSoftwareUpdateTicket.UpdateID) + "</td>");
						Builder.Append("<td class=\"updatedetails\"><a href=\"" + SUT + oSoftwareUpdateTicket.ID + "\">" + Properties.Resources.Details + "</a></td>");
						Builder.Append("</tr>");
					}
				}
				Builder.Append("</table>");
				Builder.Append("</div>");
			}

			BuildEnd();
		}

		/// <summary>
		/// Builds the installing updates page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oSoftwareUpdateTicket">The software to be installed.</param>
		private void BuildInstallingUpdates(string strTitle,
			ISoftwareUpdateTicket oSoftwareUpdateTicket,
			int iCurrentInstall, int iInstallCount)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));
			string strUpdateName = string.Empty;

			// A null ticket leaves the name empty, so the line reads InstallingSoftwareUpdate
			// followed only by a space.
			if (oSoftwareUpdateTicket != null)
			{
				strUpdateName = EncodeText(oSoftwareUpdateTicket.FriendlyName);
			}

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.InstallingUpdates);
			Builder.Append("</span></div>");

			Builder.Append("<span id=\"installtext\">" + Properties.Resources.InstallingSoftwareUpdate + " " + strUpdateName + "</span>");

			Builder.Append("<span id=\"installprogresstext\">");
			// iCurrentInstall and iInstallCount are format arguments 0 and 1 of
			// UpdateInstallProgressFormat.
			Builder.AppendFormat(Properties.Resources.UpdateInstallProgressFormat,
				iCurrentInstall, iInstallCount);
			Builder.Append("</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the installation complete page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		/// <param name="oFacade">The facade to use to build the page.</param>
		private void BuildInstallationComplete(string strTitle,
            ISoftwareUpdateFacade oFacade)
		{
			List<ISoftwareUpdateTicket> oInstalled = new List<ISoftwareUpdateTicket>();
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			int iInstalled = 0;
			int iDidNotInstall = 0;

			// Walks the IDs queued for install: tickets in Installed state are collected and
			// counted, all others count as not installed, and IDs with no ticket count as neither.
			foreach (Guid g in oFacade.SoftwareUpdatesToInstall)
			{
				if (oFacade.SoftwareUpdateTickets.ContainsKey(g))
				{
					ISoftwareUpdateTicket oSoftwareUpdateTicket = oFacade.SoftwareUpdateTickets[g];
					if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.Installed)
					{
					    oInstalled.Add(oSoftwareUpdateTicket);
						iInstalled++;
					}
					else
					{
						iDidNotInstall++;
					}
				}
			}
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdatesInstalled);
			Builder.Append("</span></div>");

			// Example: three queued IDs with two Installed list two update IDs and add the
			// OneUpdateNotInstalled line; with none Installed only NoUpdatesInstalled is shown,
			// whatever iDidNotInstall is.
			if (iInstalled > 0)
			{
				Builder.Append("<span id=\"text1\">");
				Builder.Append(Properties.Resources.FollowingUpdatesInstalled);
				Builder.Append("<br/>");
				Builder.Append("<br/>");

                foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in oInstalled)
				{
					Builder.Append(EncodeText(oSoftwareUpdateTicket.UpdateID) + "<br/>");
				}

				// The restart notice can appear only when at least one update installed, since it
				// sits inside this branch.
				if (oFacade.RestartRequired == true)
				{
					Builder.Append("<br/>");
					Builder.Append("<br/>");
                    Builder.Append(Properties.Resources.RestartRequired);
				}

				// Exactly one update not installed uses the singular resource; two or more use
				// UpdatesNotInstalledFormat with the count as argument 0.
				if (iDidNotInstall == 1)
				{
					Builder.Append("<br/>");
					Builder.Append("<br/>");
					Builder.Append(Properties.Resources.OneUpdateNotInstalled);
				}
				else if (iDidNotInstall > 1)
				{
					Builder.Append("<br/>");
					Builder.Append("<br/>");
					Builder.AppendFormat(Properties.Resources.UpdatesNotInstalledFormat,
						iDidNotInstall);
				}
				Builder.Append("</span>");
			}
			else
			{
				Builder.Append("<span id=\"text1\">");
				Builder.Append(Properties.Resources.NoUpdatesInstalled);
				Builder.Append("</span>");
			}

			BuildEnd();
		}

		/// <summary>
		/// Builds the settings page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		private void BuildSettings(string strTitle)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.UpdateSettings);
			Builder.Append("</span></div>");

			Builder.Append("<span id=\"automatic\">");
			Builder.Append(Properties.Resources.AutomaticUpdates);
			Builder.Append("</span>");

			// All four inputs share the name option, so only one of A to D can be selected at a
			// time; A is the one checked when the page is built.
			Builder.Append("<input id=\"optiona\" name=\"option\" type=radio value=\"A\" checked=\"true\" />");
			Builder.Append("<span id=\"optionatext\">");
			Builder.Append(Properties.Resources.CheckButAskBeforeDownload);
			Builder.Append("</span>");

			Builder.Append("<input id=\"optionb\" name=\"option\" type=radio value=\"B\"/>");
			Builder.Append("<span id=\"optionbtext\">");
			Builder.Append(Properties.Resources.CheckButAskBeforeInstall);
			Builder.Append("</span>");

			Builder.Append("<input id=\"optionc\" name=\"option\" type=radio value=\"C\"/>");
			Builder.Append("<span id=\"optionctext\">");
			Builder.Append(Properties.Resources.CheckAndInstall);
			Builder.Append("</span>");

			Builder.Append("<span id=\"manual\">");
			Builder.Append(Properties.Resources.ManualUpdates);
			Builder.Append("</span>");

			// Option D belongs to the same radio group even though it sits under the manual
			// heading.
			Builder.Append("<input id=\"optiond\" name=\"option\" type=radio value=\"D\"/>");
			Builder.Append("<span id=\"optiondtext\">");
			Builder.Append(Properties.Resources.ManualCheck);
			Builder.Append("</span>");

			BuildEnd();
		}

		/// <summary>
		/// Builds the confirmation page.
		/// </summary>
		/// <param name="strTitle">The title for the page.</param>
		private void BuildConfirmation(string strTitle)
		{
			SoftwareUpdateServiceSettingsHelper oSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
			string strResourcesPath = oSettingsHelper.GetResourcesPath();

			string strBackgroundImageURL = ConvertPathToURL(Path.Combine(strResourcesPath, "Shield32.png"));

			BuildStart(strTitle);
			if (WebBrowser.Version.Major >= 7)
			{
				Builder.Append("<img id=\"bannerimage\" src=\"" + strBackgroundImageURL + "\"/>");
			}
			else
			{
				Builder.Append("<div id=\"bannerimage\" style=\"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + strBackgroundImageURL + "', sizingMethod='scale');\"></div>");
			}

			Builder.Append("<div id=\"bannercontainer\"><span id=\"bannertext\">");
			Builder.Append(Properties.Resources.SoftwareUpdates);
			Builder.Append("</span></div>");

			// Three resource paragraphs, separated by blank lines, all inside one span.
			Builder.Append("<span id=\"confirmationtext1\">");
			Builder.Append(Properties.Resources.SubscriptionIncluded);
			Builder.Append("<BR/><BR/>");
			Builder.Append(Properties.Resources.UpgradesNotIncluded);
			Builder.Append("<BR/><BR/>");
			Builder.Append(Properties.Resources.DisableUpdates);
			Builder.Append("</span>");

			BuildEnd();
		}

		#endregion html methods

		#region public build html page methods

		/// <summary>
		/// Builds the checking for updates page.
		/// </summary>
		/// <returns>The html.</returns>
		public string BuildCheckingForUpdatesPage()
		{
			// Clears the shared buffer first, otherwise the new page would be appended to the
			// previous one; every public page method repeats these three steps.
			Builder.Remove(0, Builder.Length);
			// The fixed string becomes the text of the page's title element.
			BuildCheckingForUpdates("CheckingForUpdates");
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the found no updates page.
		/// </summary>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <returns>The html.</returns>
		public string BuildFoundNoUpdatesPage(ISoftwareUpdateFacade oFacade)
		{
			Builder.Remove(0, Builder.Length);
			// The facade's Settings.AutoCheck decides whether the reset checkbox appears.
			BuildFoundNoUpdates("FoundNoUpdates", oFacade);
			return Builder.ToString();
		}

        /// <summary>
        /// Builds the found updates to transfer page.
        /// </summary>
        /// <param name="oFacade">The facade to use to build the page.</param>
        /// <param name="bShowError">Flag indicates if there is an error.</param>
        /// <returns>The html.</returns>
		public string BuildFoundUpdatesToTransfer(ISoftwareUpdateFacade oFacade, bool bShowError)
		{
			Builder.Remove(0, Builder.Length);
			// Passing bShowError true rebuilds the list with unchecked boxes and the selection
			// prompt.
			BuildFoundUpdatesToTransfer("FoundUpdatesToTransfer", oFacade, bShowError);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the udpate details page.
		/// </summary>
		/// <param name="oSoftwareUpdateTicket">The software update to be displayed.</param>
		/// <returns>The html.</returns>
		public string BuildUpdateDetailsPage(ISoftwareUpdateTicket oSoftwareUpdateTicket)
		{
			Builder.Remove(0, Builder.Length);
			BuildUpdateDetails("UpdateDetails", oSoftwareUpdateTicket);
			// The ticket must not be null, since BuildUpdateDetails reads its Filesize before
			// writing any markup.
			return Builder.ToString();
		}

        /// <summary>
        /// Builds the transferring updates page.
        /// </summary>
        /// <param name="oFacade">The facade to use to build the page.</param>
        /// <param name="oSoftwareUpdateTransferDetails">The transfer details.</param>
        /// <returns>The html.</returns>
        public string BuildTransferringUpdatesPage(ISoftwareUpdateFacade oFacade,
            ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails,
            int iTransferIndex, int iTransferTotal)
		{
			Builder.Remove(0, Builder.Length);
            // Null transfer details are allowed and produce the starting-download page.
            BuildTransferringUpdates("TransferringUpdates", oFacade, oSoftwareUpdateTransferDetails, iTransferIndex, iTransferTotal);
			return Builder.ToString();
		}

        /// <summary>
        /// Builds the automated transfer cancelled page.
        /// </summary>
        /// <param name="oFacade">The facade to use to build the page.</param>
        /// <returns>The html.</returns>
        public string BuildAutomatedTransferCancelledPage(ISoftwareUpdateFacade oFacade)
        {
            Builder.Remove(0, Builder.Length);
            // Only the title and resource text differ from the transfer cancelled page built
            // below.
            BuildAutomatedTransferCancelled("AutomatedTransferCancelled", oFacade);
            return Builder.ToString();
        }

        /// <summary>
        /// Builds the transfer cancelled page.
        /// </summary>
        /// <param name="oFacade">The facade to use to build the page.</param>
        /// <returns>The html.</returns>
        public string BuildTransferCancelledPage(ISoftwareUpdateFacade oFacade)
        {
            Builder.Remove(0, Builder.Length);
            BuildTransferCancelled("TransferCancelled", oFacade);
            return Builder.ToString();
        }

		/// <summary>
		/// Builds the error page.
		/// </summary>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <param name="oSoftwareUpdateTicket">The software update with the error.</param>
		/// <returns>The html.</returns>
		public string BuildErrorPage(ISoftwareUpdateFacade oFacade,
            ISoftwareUpdateTicket oSoftwareUpdateTicket)
		{			
			Builder.Remove(0, Builder.Length);
			// A null ticket is allowed; BuildError then searches the facade for a ticket in Error
			// state.
			BuildError("Error", oFacade, oSoftwareUpdateTicket);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the service error page.
		/// </summary>
		/// <param name="oError">The error with the service.</param>
		/// <returns>The html.</returns>
		public string BuildServiceErrorPage(SoftwareUpdateError oError)
		{
			Builder.Remove(0, Builder.Length);
			// "Service Error" becomes the title, and the error's code picks the messages.
			BuildServiceError("Service Error", oError);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the validating updates page.
		/// </summary>
		/// <returns>The html.</returns>
		public string BuildValidatingUpdatesPage()
		{
			Builder.Remove(0, Builder.Length);
			// Needs no facade; the page is built only from resources and the progress10 image.
			BuildValidatingUpdates("ValidatingUpdates");
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the found updates to install page.
		/// </summary>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <param name="bShowError">The Show Error flag</param>
		/// <returns>The html.</returns>
		public string BuildFoundUpdatesToInstallPage(ISoftwareUpdateFacade oFacade, bool bShowError)
		{
			Builder.Remove(0, Builder.Length);
			// Passing bShowError true swaps the shutdown warning for the selection prompt; the
			// boxes stay checked.
			BuildFoundUpdatesToInstall("FoundUpdatesToInstall", oFacade, bShowError);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the found updates to install after a restart page.
		/// </summary>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <returns>The html.</returns>
		public string BuildFoundUpdatesToInstallAfterShutdownPage(ISoftwareUpdateFacade oFacade)
		{
			Builder.Remove(0, Builder.Length);
			// Lists the same Installation-state tickets as the install page, without the warning
			// line.
			BuildFoundUpdatesToInstallAfterShutdown("FoundUpdatesToInstallAfterShutdown", oFacade);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the installing updates page.
		/// </summary>
		/// <param name="oSoftwareUpdateTicket">The software to be installed.</param>
		/// <returns>The html.</returns>
		public string BuildInstallingUpdatesPage(ISoftwareUpdateTicket oSoftwareUpdateTicket,
			int iCurrentInstall, int iInstallCount)
		{
			Builder.Remove(0, Builder.Length);
			// A null ticket gives the installing page with an empty update name.
			BuildInstallingUpdates("InstallingUpdates", oSoftwareUpdateTicket, iCurrentInstall, iInstallCount);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the installation complete page.
		/// </summary>
		/// <param name="oFacade">The facade to use to build the page.</param>
		/// <returns>The html.</returns>
		public string BuildInstallationCompletePage(ISoftwareUpdateFacade oFacade)
		{
			Builder.Remove(0, Builder.Length);
			// The counts shown come from the facade's SoftwareUpdatesToInstall list and the states
			// of the matching tickets.
			BuildInstallationComplete("InstallationComplete", oFacade);
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the settings page.
		/// </summary>
		/// <returns>The html.</returns>
		public string BuildSettingsPage()
		{
			Builder.Remove(0, Builder.Length);
			// Needs no facade; option A is always the preselected radio button.
			BuildSettings("Settings");
			return Builder.ToString();
		}

		/// <summary>
		/// Builds the confirmation page.
		/// </summary>
		/// <returns>The html.</returns>
		public string BuildConfirmationPage()
		{
			Builder.Remove(0, Builder.Length);
			// This title is the only one written with spaces between the words.
			BuildConfirmation("Software Update Confirmation");
			return Builder.ToString();
		}

		#endregion public methods
	}
}
