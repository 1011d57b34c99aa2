/*
 * Stores and reads named settings in a Settings table, where each row pairs a Description key with
 * a text Value. Setters format the bool into UPDATE_COMMAND and run it through ExecuteNonQuery.
 * Getters build a select with CreateQuery, run ExecuteScalar and parse the result.
 */
using System;

using LandeRa.Unity.UIFramework.Core.DAL;

namespace BelveRo.DataAccess
{
	public class SettingsDA : SqliteDA
	{
		const string QUERY_GET_SETTING = "select value from Settings where Description = '{0}';";
		const string UPDATE_COMMAND = "update Settings set Value = '{0}' where Description = '{1}'";

		const string FIELD_SHOW_HINT = "ShowHints";
		const string FIELD_SHOW_MENU_ON_START = "ShowMenuOnStart";
		const string FIELD_SHOW_WELCOME_SCREEN = "ShowWelcomeScreen";
		const string FIELD_VERSION = "Version";

		public SettingsDA() : base() {}


		public void SetShowHints(bool value)
		{
			// The bool is formatted as True or False, and bool.TryParse reads that text back
			// without regard to case.
			ExecuteNonQuery(string.Format(UPDATE_COMMAND, value, FIELD_SHOW_HINT));
		}
		
		public bool GetShowHints()
		{
			bool retVal = false;

			// If the stored text is not a boolean, TryParse fails and the method returns false.
			bool.TryParse(ExecuteScalar(CreateQuery(FIELD_SHOW_HINT)).ToString(), out retVal);

			return retVal;
		}

		public void SetShowMenuOnStart(bool value)
		{
			ExecuteNonQuery(string.Format(UPDATE_COMMAND, value, FIELD_SHOW_MENU_ON_START));
		}
		
		public bool GetShowMenuOnStart()
		{
			bool retVal = false;
			
			bool.TryParse(ExecuteScalar(CreateQuery(FIELD_SHOW_MENU_ON_START)).ToString(), out retVal);
			
			return retVal;
		}

		public bool GetShowWelcomeScreen()
		{
			bool retVal = false;
			bool.TryParse(ExecuteScalar(CreateQuery(FIELD_SHOW_WELCOME_SCREEN)).ToString(), out retVal);

			return retVal;
		}

		public void SetShowWelcomeScreen(bool value)
		{
			ExecuteNonQuery(string.Format(UPDATE_COMMAND, value, FIELD_SHOW_WELCOME_SCREEN));
		}

		public string GetDBVersion()
		{
			// The Version value is returned as text, without any parsing.
			return ExecuteScalar( CreateQuery(FIELD_VERSION)).ToString();
		}
		
		private string CreateQuery(string field)
		{
			return string.Format(QUERY_GET_SETTING, field);	
		}
	}
}
