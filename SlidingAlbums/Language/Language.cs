/*
 * Loads interface texts from the language file Lang\<name>\<name>.ini under the program folder. It
 * stores each value in static properties of the screen classes (MainWindow, SettingsOrder,
 * SettingsOther, SettingsPlayer, SettingsSkins, About_, Updater, SettingsLanguage). Both LoadLang
 * overloads open the file into the shared reader odczyt and pass each line, through the shared
 * field tmp, to Przełącznik, which hands an exact section header such as [About] to that section's
 * parser. Every parser reads Key=value lines and passes each line it reads back to Przełącznik, so
 * a later header starts the next parser nested inside the current one, and the whole file is read
 * in one recursive pass. Because this state lives in two static fields, only one load may run at a
 * time.
 */
#region Using directives

using System;
using System.IO;
using System.Text;


#endregion

namespace SlidingAlbums.Language
{
	/// <summary>
	/// Reads a language file into the texts of the classes beside it.
	/// </summary>
	public static class Language
	{	
		/// <summary>
		/// Current line, shared by LoadLang, Przełącznik and every parser; null means end of file
		/// and is the signal that unwinds all the nested parser calls.
		/// </summary>
		static string tmp = null;
		/// <summary>
		/// Reader over the open language file; it is set only while a LoadLang call is reading, so
		/// the parsers may run only from inside LoadLang.
		/// </summary>
		static StreamReader odczyt = null;
		
		/// <summary>
		/// Keeps the built-in default below unless set from outside; the section parsers in this
		/// class never assign it.
		/// </summary>
		public static string PlayersIniNotFound {
			get	{return players_ini_not_found;}
			set	{players_ini_not_found = value;}
		}
		public static string Error {
			get	{return error;}
			set	{error = value;}
		}
		
		static string players_ini_not_found = "Players.ini file not found. SlidingAlbums will now close. ";
		static string error = "Error";
		
		/// <summary>
		/// Loads the file for the given folder name, e.g. "English" opens
		/// ProgramPath\Lang\English\English.ini. If the file is absent nothing changes, and any key
		/// the file omits also keeps its value from the previous load or its default.
		/// </summary>
		public static void LoadLang (string język)
		{
			DataSettings data = new DataSettings ();
			data.ReadSettings ();
			
			if (File.Exists(Program.ProgramPath + "\\Lang\\"+ język +"\\" + język + ".ini"))
			{
				// Decoded with Encoding.Default, the system code page, so non-ASCII text reads
				// correctly only if the file was saved in that code page.
				odczyt = new StreamReader(Program.ProgramPath + "\\Lang\\"+ język +"\\" + język + ".ini", Encoding.Default);
				// Non-null start value so the loop body runs at least once.
				tmp = "";
				while (tmp != null)
				{
					// Lines before the first header also go to Przełącznik, which ignores anything
					// that is not a known header.
					tmp = odczyt.ReadLine ();
					Przełącznik ();
					
					// A header call returns only after its parser has read to end of file, so tmp
					// is null here and the loop stops; a file with no header is simply read to the
					// end.
					if (tmp == null)
						break;
				}
				odczyt.Close ();
				// Reset so no reader is kept between loads.
				odczyt = null;
			}
		}
		
		/// <summary>
		/// Same as LoadLang(string), but takes the folder name from the saved Lang setting read by
		/// DataSettings.ReadSettings.
		/// </summary>
		public static void LoadLang ()
		{
			DataSettings data = new DataSettings ();
			data.ReadSettings ();
			
			if (File.Exists(Program.ProgramPath + "\\Lang\\" + data.Lang + "\\"   + data.Lang + ".ini"))
			{
				odczyt = new StreamReader(Program.ProgramPath + "\\Lang\\"+ data.Lang +"\\" + data.Lang + ".ini", Encoding.Default);
				tmp = "";
				while (tmp != null)
				{
					tmp = odczyt.ReadLine ();
					Przełącznik ();
					
					if (tmp == null)
						break;
				}
				odczyt.Close ();
				odczyt = null;
			}
		}
		
		/// <summary>
		/// Parses the [MainWindow] section. For each line it takes the text before the first '=' as
		/// the key and stores the line with "Key=" removed into the matching MainWindow property;
		/// e.g. "Next=Dalej" sets MainWindow.Next to "Dalej". Lines without '=' and unknown keys
		/// are skipped, and a repeated key overwrites the earlier value.
		/// </summary>
		static void MainWindowParser ()
		{
			tmp = odczyt.ReadLine ();
			// Called on every line read, so a new header starts the next section's parser before
			// this loop continues; when that call returns, tmp is null and this loop ends too.
			Przełącznik ();
			while (tmp != null)
			{
				// The Contains check ensures IndexOf below is not -1, so Substring cannot throw; a
				// line starting with '=' gives an empty key that matches no case.
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "CreateLists":
							MainWindow.CreateLists = tmp.Replace ("CreateLists=","");
							break;
						case "AlbumStatus":
							MainWindow.AlbumStatus = tmp.Replace ("AlbumStatus=","");
							break;
						case "Next":
							MainWindow.Next = tmp.Replace ("Next=","");
							break;
						case "Previous":
							MainWindow.Previous = tmp.Replace ("Previous=","");
							break;
						case "CreatingPlaylists":
							MainWindow.CreatingPlaylists = tmp.Replace ("CreatingPlaylists=","");
							break;
						case "UpdateDBProgress":
							MainWindow.UpdateDBProgress = tmp.Replace ("UpdateDBProgress=","");
							break;
						case "More":
							MainWindow.More = tmp.Replace ("More=","");
							break;
						case "CheckUpdate":
							MainWindow.CheckUpdate = tmp.Replace ("CheckUpdate=","");
							break;
						case "UpdateDB":
							MainWindow.UpdateDB = tmp.Replace ("UpdateDB=","");
							break;
						case "Settings":
							MainWindow.Settings = tmp.Replace ("Settings=","");
							break;
						case "Close":
							MainWindow.Close = tmp.Replace ("Close=","");
							break;
						case "SuccessfullUpdate":
							MainWindow.SuccessfullUpdate = tmp.Replace ("SuccessfullUpdate=","");
							break;
						case "UnSuccessfullUpdate":
							MainWindow.UnSuccessfullUpdate = tmp.Replace ("UnSuccessfullUpdate=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme as MainWindowParser for [SettingsOrder]. Keys such as Save and Close also
		/// occur in other sections, and the section header decides which class receives them.
		/// </summary>
		static void SettingsOrderParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "Save":
							SettingsOrder.Save = tmp.Replace ("Save=","");
							break;
						case "PageTitle":
							SettingsOrder.PageTitle = tmp.Replace ("PageTitle=","");
							break;
						case "MainText":
							SettingsOrder.MainText = tmp.Replace ("MainText=","");
							break;
						case "SmallerText":
							SettingsOrder.SmallerText = tmp.Replace ("SmallerText=","");
							break;
						case "Order":
							SettingsOrder.Order = tmp.Replace ("Order=","");
							break;
						case "Close":
							SettingsOrder.Close = tmp.Replace ("Close=","");
							break;
						case "NoOfTracks":
							SettingsOrder.NoOfTracks = tmp.Replace ("NoOfTracks=","");
							break;
						case "None":
							SettingsOrder.None = tmp.Replace ("None=","");
							break;
						case "Artist":
							SettingsOrder.Artist = tmp.Replace ("Artist=","");
							break;
						case "Album":
							SettingsOrder.Album = tmp.Replace ("Album=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for [SettingsOther], whose texts OpcjeOgólne shows.
		/// </summary>
		static void SettingsOtherParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "SortByArtist":
							SettingsOther.SortByArtist = tmp.Replace ("SortByArtist=","");
							break;
						case "SortByAlbum":
							SettingsOther.SortByAlbum = tmp.Replace ("SortByAlbum=","");
							break;
						case "OtherSettings":
							SettingsOther.OtherSettings = tmp.Replace ("OtherSettings=","");
							break;
						case "Save":
							SettingsOther.Save = tmp.Replace ("Save=","");
							break;
						case "Close":
							SettingsOther.Close = tmp.Replace ("Close=","");
							break;
						case "Sorting":
							SettingsOther.Sorting = tmp.Replace ("Sorting=","");
							break;
						case "MusicPath":
							SettingsOther.MusicPath = tmp.Replace ("MusicPath=","");
							break;
						case "UpdateAtStartup":
							SettingsOther.UpdateAtStartup = tmp.Replace ("UpdateAtStartup=","");
							break;
						case "TestingVersions":
							SettingsOther.TestingVersions = tmp.Replace ("TestingVersions=","");
							break;
						case "WrongPath":
							SettingsOther.WrongPath = tmp.Replace ("WrongPath=","");
							break;
						case "WarningText":
							SettingsOther.WarningText = tmp.Replace ("WarningText=","");
							break;
						case "Warning":
							SettingsOther.Warning = tmp.Replace ("Warning=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for [SettingsPlayer].
		/// </summary>
		static void SettingsPlayerParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "Save":
							SettingsPlayer.Save = tmp.Replace ("Save=","");
							break;
						case "Player":
							SettingsPlayer.Player = tmp.Replace ("Player=","");
							break;
						case "UseAdditionalPlayer":
							SettingsPlayer.UseAdditionalPlayer = tmp.Replace ("UseAdditionalPlayer=","");
							break;
						case "Question":
							SettingsPlayer.Question = tmp.Replace ("Question=","");
							break;
						case "QuestionText":
							SettingsPlayer.QuestionText = tmp.Replace ("QuestionText=","");
							break;
						case "Close":
							SettingsPlayer.Close = tmp.Replace ("Close=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for [SettingsSkins]. Here some keys differ from the property they set:
		/// Preview sets LivePreview, SkinAuthor sets Author and SkinDesc sets Description.
		/// </summary>
		static void SettingsSkinsParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring(0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "Wait":
							SettingsSkins.Wait = tmp.Replace ("Wait=","");
							break;
						case "Preview":
							SettingsSkins.LivePreview = tmp.Replace ("Preview=","");
							break;
						case "More":
							SettingsSkins.More = tmp.Replace ("More=","");
							break;
						case "Skins":
							SettingsSkins.Skins = tmp.Replace ("Skins=","");
							break;
						case "Save":
							SettingsSkins.Save = tmp.Replace ("Save=","");
							break;
						case "GeneratingXML":
							SettingsSkins.GeneratingXML = tmp.Replace ("GeneratingXML=","");
							break;
						case "ModifyingRegistry":
							SettingsSkins.ModifyingRegistry = tmp.Replace ("ModifyingRegistry=","");
							break;
						case "InjectingXML":
							SettingsSkins.InjectingXML = tmp.Replace ("InjectingXML=","");
							break;
						case "RefreshingHS":
							SettingsSkins.RefreshingHS = tmp.Replace ("RefreshingHS=","");
							break;
						case "Close":
							SettingsSkins.Close = tmp.Replace ("Close=","");
							break;
						case "SkinAuthor":
							SettingsSkins.Author = tmp.Replace ("SkinAuthor=","");
							break;
						case "SkinName":
							SettingsSkins.SkinName = tmp.Replace ("SkinName=","");
							break;
						case "SkinDesc":
							SettingsSkins.Description = tmp.Replace ("SkinDesc=","");
							break;
						case "SkinInfo":
							SettingsSkins.SkinInfo = tmp.Replace ("SkinInfo=","");
							break;
						case "SkinRes":
							SettingsSkins.SkinRes = tmp.Replace ("SkinRes=","");
							break;
					}
				}
				
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for [About], writing into About_.
		/// </summary>
		static void AboutParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "OK":
							About_.OK = tmp.Replace ("OK=","");
							break;
						case "About":
							About_.About = tmp.Replace ("About=","");
							break;
						case "More":
							About_.More = tmp.Replace ("More=","");
							break;
						case "AuthorsHomepage":
							About_.AuthorsHomepage = tmp.Replace ("AuthorsHomepage=","");
							break;
						case "ContactAuthor":
							About_.ContactAuthor = tmp.Replace ("ContactAuthor=","");
							break;
						case "Donate":
							About_.Donate = tmp.Replace ("Donate=","");
							break;
						case "Thanks":
							About_.Thanks = tmp.Replace ("Thanks=","");
							break;
						case "Acknowledgment":
							About_.Acknowledgment = tmp.Replace ("Acknowledgment=","");
							break;
						case "Version":
							About_.Version = tmp.Replace ("Version=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for the [Updater] section; the method name differs from the header it
		/// serves.
		/// </summary>
		static void UpdateParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "Update":
							Updater.Update =tmp.Replace ("Update=","");
							break;
						case "Avalible":
							Updater.Avalible =tmp.Replace ("Avalible=","");
							break;
						case "UpdateError":
							Updater.UpdateError =tmp.Replace ("UpdateError=","");
							break;
						case "UnknownError":
							Updater.UnknownError =tmp.Replace ("UnknownError=","");
							break;
						case "NoNewVersion":
							Updater.NoNewVersion =tmp.Replace ("NoNewVersion=","");
							break;
						case "ServerError":
							Updater.ServerError =tmp.Replace ("ServerError=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		/// <summary>
		/// Same scheme for [Language], writing into SettingsLanguage, whose Lang, Translator and
		/// Author texts ChooseLang draws on its preview panel.
		/// </summary>
		static void SettingsLanguageParser ()
		{
			tmp = odczyt.ReadLine ();
			Przełącznik ();
			while (tmp != null)
			{
				if (tmp.Contains ("="))
				{
					string a = tmp.Substring (0,tmp.IndexOf ("="));
					
					switch (a)
					{
						case "Lang":
							SettingsLanguage.Lang =tmp.Replace ("Lang=","");
							break;
						case "Translator":
							SettingsLanguage.Translator =tmp.Replace ("Translator=","");
							break;
						case "Author":
							SettingsLanguage.Author =tmp.Replace ("Author=","");
							break;
						case "Language":
							SettingsLanguage.Language =tmp.Replace ("Language=","");
							break;
						case "Save":
							SettingsLanguage.Save =tmp.Replace ("Save=","");
							break;
						case "Close":
							SettingsLanguage.Close =tmp.Replace ("Close=","");
							break;
					}
				}
				tmp = odczyt.ReadLine ();
				Przełącznik ();
			}
		}
		
		//-------------------------------------------
		// Przełącznik

		static void Przełącznik ()
		{
			// Dispatches the current line. A header that matches exactly (case-sensitive, no
			// surrounding spaces) starts that section's parser; any other line, or null at end of
			// file, is left to the caller. Each header nests one call deeper, so the recursion
			// depth grows with the number of headers in the file.
			if (tmp!= null)
			{
				switch (tmp)
				{
					// A section header that appears twice is parsed again, and its keys overwrite
					// the values from the first occurrence.
					case "[MainWindow]":
						MainWindowParser ();
						break;
					case  "[SettingsOrder]":
						SettingsOrderParser ();
						break;
					case "[SettingsOther]":
						SettingsOtherParser ();
						break;
					case "[SettingsPlayer]":
						SettingsPlayerParser ();
						break;
					case "[SettingsSkins]":
						SettingsSkinsParser ();
						break;
					case "[About]":
						AboutParser ();
						break;
					case "[Updater]":
						UpdateParser ();
						break;
					case "[Language]":
						SettingsLanguageParser ();
						break;
				}
			}
		}
	}
}
