/*
 * A language picker view model with nine commands, one per language. Each command writes a culture
 * code and a language name into the database settings, calls the localizator service, and stores
 * the name in the application-wide properties. It then sets its own checkbox image to checked and
 * the other eight to unchecked, and closes the view model. The checkbox properties are strings
 * holding image paths, not booleans. At construction the stored ISO setting is read, and its first
 * two letters decide which checkbox starts checked, so the codes written by the handlers and the
 * cases in the startup switch must stay in step.
 */
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service;
using Growthanalyzer.Service.Settings;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
	/// <summary>
	/// Catel's ViewModelBase supplies RegisterProperty, GetValue and SetValue. These store the
	/// checkbox values and raise property-change notifications for the bound view, and
	/// CloseViewModelAsync ends the view model.
	/// </summary>
	public class LanguageViewModel : ViewModelBase
	{
		/// <summary>
		/// The order matters here: the arguments are checked and stored and the commands are built
		/// before SetDefaultLanguageImages runs, and that method reads the stored ISO setting to
		/// seed the checkbox images.
		/// </summary>
		public LanguageViewModel(IMessageService iMessageService, ILanguageService iLanguageService)
		{
			// The localizator is created directly here rather than injected, so every instance of
			// this view model gets its own LocalizatorService.
			local = new LocalizatorService();

			// Catel's Argument.IsNotNull throws ArgumentNullException when the captured parameter
			// is null, so construction fails before any command exists.
			Catel.Argument.IsNotNull(() => iMessageService);
			Catel.Argument.IsNotNull(() => iLanguageService);
			iMessage = iMessageService;
			iLanguage = iLanguageService;
			// Each command wraps a parameterless private handler and is created once per instance,
			// so the bound view always sees the same command objects.
			BulgarianLanguage = new Command(HandleBulgarianCommand);
			DeutschLanguage = new Command(HandleDeutschCommand);
			EnglishLanguage = new Command(HandleEnglishCommand);
			SpanishLanguage = new Command(HandleSpanishCommand);
			FranceLanguage = new Command(HandleFranceCommand);
			ItalianoLanguage = new Command(HandleItalianoCommand);
			DutchLanguage = new Command(HandleDutchCommand);
			PortugueseLanguage = new Command(HandlePortugueseCommand);
			RussianLanguage = new Command(HandleRussianCommand);
			// If the stored ISO prefix matches none of the nine cases, no checkbox property is
			// assigned here and all of them keep their registered default value.
			SetDefaultLanguageImages();
		}

		/// <summary>
		/// Holds either PATH_TO_CHECKED_IMAGE or PATH_TO_UNCHECKED_IMAGE. The same holds for the
		/// eight similar properties below, and every handler assigns all nine so that exactly one
		/// ends up checked.
		/// </summary>
		public string BulgarianLanguageCheckbox
		{
			get { return GetValue<string>(BulgarianLanguageCheckboxProperty); }
			set { SetValue(BulgarianLanguageCheckboxProperty, value); }
		}

		public string DeutschLanguageCheckbox
		{
			get { return GetValue<string>(DeutschLanguageCheckboxProperty); }
			set { SetValue(DeutschLanguageCheckboxProperty, value); }
		}

		public string EnglishLanguageCheckbox
		{
			get { return GetValue<string>(EnglishLanguageCheckboxProperty); }
			set { SetValue(EnglishLanguageCheckboxProperty, value); }
		}

		public string SpanishLanguageCheckbox
		{
			get { return GetValue<string>(SpanishLanguageCheckboxProperty); }
			set { SetValue(SpanishLanguageCheckboxProperty, value); }
		}

		public string FranceLanguageCheckbox
		{
			get { return GetValue<string>(FranceLanguageCheckboxProperty); }
			set { SetValue(FranceLanguageCheckboxProperty, value); }
		}

		public string ItalianoLanguageCheckbox
		{
			get { return GetValue<string>(ItalianoLanguageCheckboxProperty); }
			set { SetValue(ItalianoLanguageCheckboxProperty, value); }
		}

		public string DutchLanguageCheckbox
		{
			get { return GetValue<string>(DutchLanguageCheckboxProperty); }
			set { SetValue(DutchLanguageCheckboxProperty, value); }
		}

		public string PortugueseLanguageCheckbox
		{
			get { return GetValue<string>(PortugueseLanguageCheckboxProperty); }
			set { SetValue(PortugueseLanguageCheckboxProperty, value); }
		}

		public string RussianLanguageCheckbox
		{
			get { return GetValue<string>(RussianLanguageCheckboxProperty); }
			set { SetValue(RussianLanguageCheckboxProperty, value); }
		}

		/// <summary>
		/// Set only in the constructor; the private setters keep the view from replacing the
		/// commands.
		/// </summary>
		public Command BulgarianLanguage { get; private set; }
		public Command DeutschLanguage { get; private set; }
		public Command EnglishLanguage { get; private set; }
		public Command SpanishLanguage { get; private set; }
		public Command FranceLanguage { get; private set; }
		public Command ItalianoLanguage { get; private set; }
		public Command DutchLanguage { get; private set; }
		public Command PortugueseLanguage { get; private set; }
		public Command RussianLanguage { get; private set; }

		/// <summary>
		/// Builds a new Command on every read of the property. Passing true hands Catel that value
		/// as the close result, and the returned task is not awaited, so the command returns at
		/// once.
		/// </summary>
		public Command CloseTheWindow
		{
			get
			{
				return new Command(() =>
				{
					CloseViewModelAsync(true);
				});
			}
		}

		/// <summary>
		/// The same sequence runs in all nine handlers: two settings writes, the localizator call,
		/// the application property, all nine images, then close. For Russian, "ru-RU" is written,
		/// and the next startup takes "ru" from it, which matches the "ru" case in
		/// SetDefaultLanguageImages.
		/// </summary>
		private void HandleRussianCommand()
		{
			// The ISO value is the culture code and the Language value is an English display name.
			// Both are written before SetApplicationLanguage, which takes no argument, so the
			// language it applies is not passed in from here.
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "ru-RU");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Russian");
			local.SetApplicationLanguage();
			// WPF's Application.Current.Properties is a dictionary shared across the application.
			// The "language" key receives the same name that was written to the Language setting.
			Application.Current.Properties["language"] = "Russian";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// Writes "pt-PT", so the startup switch matches it through the "pt" case.
		/// </summary>
		private void HandlePortugueseCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "pt-PT");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Portuguese");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "Portuguese";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// Writes "nl-NL", whose two-letter prefix "nl" is the Dutch case in the startup switch.
		/// </summary>
		private void HandleDutchCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "nl-NL");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Dutch");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "Dutch";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// The handler and property names use "Italiano", but the stored Language setting and
		/// application property are "Italian".
		/// </summary>
		private void HandleItalianoCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "it-IT");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Italian");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "Italian";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// The command and property names say "France", but the stored language name is "French"
		/// and the code is "fr-FR".
		/// </summary>
		private void HandleFranceCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "fr-FR");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "French");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "French";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// Writes "es-ES"; only the first two letters, "es", are compared at the next construction.
		/// </summary>
		private void HandleSpanishCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "es-ES");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Spanish");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "Spanish";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// Writes "en-US". Any other English code, such as "en-GB" written elsewhere, would also
		/// mark this checkbox at startup, because only the "en" prefix is compared.
		/// </summary>
		private void HandleEnglishCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "en-US");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "English");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "English";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// The handler and property use the name "Deutsch", while the stored Language setting and
		/// application property hold "German".
		/// </summary>
		private void HandleDeutschCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "de-DE");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "German");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "German";
			BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}

		/// <summary>
		/// Writes "bg-BG", which maps back to the "bg" case in the startup switch.
		/// </summary>
		private void HandleBulgarianCommand()
		{
			SettingsFileService.ChangeDatabaseSetting(null, "ISO", "bg-BG");
			SettingsFileService.ChangeDatabaseSetting(null, "Language", "Bulgarian");
			local.SetApplicationLanguage();
			Application.Current.Properties["language"] = "Bulgarian";
			BulgarianLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
			DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
			CloseViewModelAsync(true);
		}
		/// <summary>
		/// Marks one checkbox from the stored ISO setting without writing anything back. The switch
		/// is an ordinal, case-sensitive string match, so "EN-us" gives "EN" and matches no case.
		/// </summary>
		private void SetDefaultLanguageImages()
		{
			// Substring(0, 2) needs a string of at least two characters: a shorter one throws
			// ArgumentOutOfRangeException, and a null read fails on the call. For example, "de-DE"
			// gives "de" and checks the Deutsch box.
			string iso = SettingsFileService.ReadDatabaseSetting(null, "ISO").Substring(0, 2);
			switch (iso) {
				case "bg":
					BulgarianLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "de":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "en":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "es":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "fr":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "it":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "nl":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "pt":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					break;
				case "ru":
					BulgarianLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DeutschLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					EnglishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					SpanishLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					FranceLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					ItalianoLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					DutchLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					PortugueseLanguageCheckbox = PATH_TO_UNCHECKED_IMAGE;
					RussianLanguageCheckbox = PATH_TO_CHECKED_IMAGE;
					break;
			}
		}

		/// <summary>
		/// Adds nothing to Catel's initialization; the checkbox state is already set by the
		/// constructor.
		/// </summary>
		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();
		}
		/// <summary>
		/// Only delegates to Catel's close logic, which runs when the handlers or CloseTheWindow
		/// call CloseViewModelAsync.
		/// </summary>
		protected override async Task CloseAsync()
		{
			await base.CloseAsync();
		}

		#region Const
		/// <summary>
		/// Relative image paths. Every checkbox property holds one of these two strings, and the
		/// view is expected to resolve them as image sources.
		/// </summary>
		private const string PATH_TO_CHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";
		private const string PATH_TO_UNCHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checkbox.png";
		#endregion
		#region Fields
		/// <summary>
		/// Assigned once in the constructor and used by every language handler to apply the newly
		/// stored language.
		/// </summary>
		private LocalizatorService local;
		/// <summary>
		/// Injected through the constructor and checked there for null, then kept for the lifetime
		/// of the view model.
		/// </summary>
		private readonly IMessageService iMessage;
		private readonly ILanguageService iLanguage;
		#endregion
		#region Properties
		/// <summary>
		/// Static registrations that back the checkbox properties. Each registered name must match
		/// its wrapper property's name, because Catel reports changes under this name.
		/// </summary>
		public static readonly PropertyData BulgarianLanguageCheckboxProperty = RegisterProperty("BulgarianLanguageCheckbox", typeof(string));
		public static readonly PropertyData DeutschLanguageCheckboxProperty = RegisterProperty("DeutschLanguageCheckbox", typeof(string));
		public static readonly PropertyData EnglishLanguageCheckboxProperty = RegisterProperty("EnglishLanguageCheckbox", typeof(string));
		public static readonly PropertyData SpanishLanguageCheckboxProperty = RegisterProperty("SpanishLanguageCheckbox", typeof(string));
		public static readonly PropertyData FranceLanguageCheckboxProperty = RegisterProperty("FranceLanguageCheckbox", typeof(string));
		public static readonly PropertyData ItalianoLanguageCheckboxProperty = RegisterProperty("ItalianoLanguageCheckbox", typeof(string));
		public static readonly PropertyData DutchLanguageCheckboxProperty = RegisterProperty("DutchLanguageCheckbox", typeof(string));
		public static readonly PropertyData PortugueseLanguageCheckboxProperty = RegisterProperty("PortugueseLanguageCheckbox", typeof(string));
		public static readonly PropertyData RussianLanguageCheckboxProperty = RegisterProperty("RussianLanguageCheckbox", typeof(string));
		#endregion
	}
}
