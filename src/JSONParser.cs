/*
 * Turns a flat JSON object whose values are all quoted strings into an ARData instance by cutting
 * up the raw text rather than using a JSON library. ParseString splits the input at commas outside
 * quoted text, then splits each piece at its first colon. Both halves go through GetJSONValue,
 * which keeps only the text between the first and last quote. A key that matches one of the
 * constant key strings has its value converted to string, float, int or byte and passed to that
 * key's ARData setter. Pieces without a colon and unknown keys are skipped, and a failed
 * conversion or substring throws out of ParseString, so no partial ARData is returned.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The class has no instance fields, only compile-time key strings, so one parser can be reused and
/// each ParseString call starts from its own new ARData; values from one call never carry into the
/// next.
/// </summary>
public class JSONParser 
{
	//Keys for general tracking data JSON file
	
	private const string TARGET_NAME_KEY 					= "target_Name";
	/// <summary>
	/// Each key constant is compared ordinally and case-sensitively with the text between the
	/// quotes of a key in the input. A key written as target_type, differing only in case, matches
	/// nothing, and its value is dropped without error. Changing a constant's text changes which
	/// input key is accepted.
	/// </summary>
	private const string TARGET_TYPE_KEY					= "target_Type";
	/// <summary>
	/// This value is passed on as raw text and is not converted to a bool, so ARData receives
	/// exactly what sat between the quotes.
	/// </summary>
	private const string TARGET_SUPPORT_EXPAND_KEY 			= "target_SupportExpand";
	/// <summary>
	/// The four setup values are handed to ARData as raw strings; the parser checks none of them
	/// against a list of allowed words.
	/// </summary>
	private const string BUTTON_SETUP_ONFOUND_KEY 			= "button_Setup_OnFound";
	private const string BUTTON_SETUP_ONEXPAND_KEY 			= "button_Setup_OnExpand";
	private const string LOGO_SETUP_ONFOUND_KEY 			= "logo_Setup_OnFound";
	private const string LOGO_SETUP_ONEXPAND_KEY 			= "logo_Setup_OnExpand";

	//Keys for video types
	private const string VIDEO_URL_KEY 						= "video_Url";
	/// <summary>
	/// Like the other flag-like keys, the loop value is handed over as text, so "true" and "True"
	/// reach ARData as different strings.
	/// </summary>
	private const string VIDEO_LOOP_KEY 					= "video_Loop";
	/// <summary>
	/// Video scale, position and rotation are all read as floats. Each axis is its own key, so a
	/// missing axis leaves that component at whatever a new ARData starts with.
	/// </summary>
	private const string VIDEO_SCALEX_KEY 					= "video_ScaleX";
	private const string VIDEO_SCALEY_KEY 					= "video_ScaleY";
	private const string VIDEO_SCALEZ_KEY 					= "video_ScaleZ";
	private const string VIDEO_POSITIONX_ONTARGET_KEY 		= "video_PositionX_OnTarget";
	private const string VIDEO_POSITIONY_ONTARGET_KEY 		= "video_PositionY_OnTarget";
	private const string VIDEO_POSITIONZ_ONTARGET_KEY 		= "video_PositionZ_OnTarget";
	private const string VIDEO_ROTATIONX_ONTARGET_KEY 		= "video_RotationX_OnTarget";
	private const string VIDEO_ROTATIONY_ONTARGET_KEY 		= "video_RotationY_OnTarget";
	private const string VIDEO_ROTATIONZ_ONTARGET_KEY 		= "video_RotationZ_OnTarget";
	/// <summary>
	/// The OnScreen keys are parsed and stored separately from the OnTarget keys above; the parser
	/// never derives one set from the other.
	/// </summary>
	private const string VIDEO_POSITIONX_ONSCREEN_KEY 		= "video_PositionX_OnScreen";
	private const string VIDEO_POSITIONY_ONSCREEN_KEY 		= "video_PositionY_OnScreen";
	private const string VIDEO_POSITIONZ_ONSCREEN_KEY 		= "video_PositionZ_OnScreen";
	private const string VIDEO_ROTATIONX_ONSCREEN_KEY 		= "video_RotationX_OnScreen";
	private const string VIDEO_ROTATIONY_ONSCREEN_KEY 		= "video_RotationY_OnScreen";
	private const string VIDEO_ROTATIONZ_ONSCREEN_KEY 		= "video_RotationZ_OnScreen";

	//Keys for model types
	private const string MODEL_URLIOS_KEY 					= "model_UrlIos";
	/// <summary>
	/// The two model URLs are stored independently as strings; the parser does not choose between
	/// them by platform.
	/// </summary>
	private const string MODEL_URLANDROID_KEY 				= "model_UrlAndroid";
	private const string MODEL_NAME_KEY 					= "model_Name";
	/// <summary>
	/// The model version is the only value read with int.Parse, so it must be a whole number such
	/// as "3"; "3.0" fails.
	/// </summary>
	private const string MODEL_VERSION_KEY 					= "model_Version";
	private const string MODEL_INTERACTION_ONFOUND_KEY 		= "model_Interaction_OnFound";
	private const string MODEL_INTERACTION_ONEXPAND_KEY 	= "model_Interaction_OnExpand";
	/// <summary>
	/// Spin type and the two interaction values are passed as raw strings without checks.
	/// </summary>
	private const string MODEL_SPINTYPE_KEY 				= "model_SpinType";
	private const string MODEL_SCALEX_KEY 					= "model_ScaleX";
	private const string MODEL_SCALEY_KEY 					= "model_ScaleY";
	private const string MODEL_SCALEZ_KEY 					= "model_ScaleZ";
	private const string MODEL_POSITIONX_ONTARGET_KEY 		= "model_PositionX_OnTarget";
	private const string MODEL_POSITIONY_ONTARGET_KEY 		= "model_PositionY_OnTarget";
	private const string MODEL_POSITIONZ_ONTARGET_KEY 		= "model_PositionZ_OnTarget";
	private const string MODEL_ROTATIONX_ONTARGET_KEY 		= "model_RotationX_OnTarget";
	private const string MODEL_ROTATIONY_ONTARGET_KEY 		= "model_RotationY_OnTarget";
	private const string MODEL_ROTATIONZ_ONTARGET_KEY 		= "model_RotationZ_OnTarget";
	private const string MODEL_POSITIONX_ONSCREEN_KEY 		= "model_PositionX_OnScreen";
	private const string MODEL_POSITIONY_ONSCREEN_KEY 		= "model_PositionY_OnScreen";
	private const string MODEL_POSITIONZ_ONSCREEN_KEY 		= "model_PositionZ_OnScreen";
	private const string MODEL_ROTATIONX_ONSCREEN_KEY 		= "model_RotationX_OnScreen";
	private const string MODEL_ROTATIONY_ONSCREEN_KEY 		= "model_RotationY_OnScreen";
	private const string MODEL_ROTATIONZ_ONSCREEN_KEY 		= "model_RotationZ_OnScreen";

	//Keys for greenscreen types
	private const string GREENSCREEN_COLOURR_KEY 			= "greenscreen_ColourR";
	/// <summary>
	/// The colour channels are read with byte.Parse, so each must be a whole number from 0 to 255.
	/// </summary>
	private const string GREENSCREEN_COLOURG_KEY 			= "greenscreen_ColourG";
	private const string GREENSCREEN_COLOURB_KEY 			= "greenscreen_ColourB";
	private const string GREENSCREEN_COLOURA_KEY 			= "greenscreen_ColourA";
	/// <summary>
	/// Sensitivity and smoothing are read as floats, unlike the byte colour channels above them.
	/// </summary>
	private const string GREENSCREEN_SENSITIVITY_KEY 		= "greenscreen_Sensitivity";
	private const string GREENSCREEN_SMOOTH_KEY 			= "greenscreen_Smooth";

	// Keys for logo types
	private const string LOGO_URL_KEY 						= "logo_Url";
	/// <summary>
	/// Only position keys exist for the logo. With no logo scale or rotation keys, those are never
	/// set from the input.
	/// </summary>
	private const string LOGO_POSITIONX_ONTARGET_KEY 		= "logo_PositionX_OnTarget";
	private const string LOGO_POSITIONY_ONTARGET_KEY 		= "logo_PositionY_OnTarget";
	private const string LOGO_POSITIONZ_ONTARGET_KEY 		= "logo_PositionZ_OnTarget";
	private const string LOGO_POSITIONX_ONSCREEN_KEY 		= "logo_PositionX_OnScreen";
	private const string LOGO_POSITIONY_ONSCREEN_KEY 		= "logo_PositionY_OnScreen";
	private const string LOGO_POSITIONZ_ONSCREEN_KEY 		= "logo_PositionZ_OnScreen";

	//Keys for button1 types
	private const string BUTTON1_STATUS_KEY 				= "button1_Status";
	/// <summary>
	/// Type, action path, URL and text stay strings, the eight colour keys are bytes, and the six
	/// position keys are floats.
	/// </summary>
	private const string BUTTON1_TYPE_KEY 					= "button1_Type";
	private const string BUTTON1_ACTIONPATH_KEY 			= "button1_ActionPath";
	private const string BUTTON1_URL_KEY 					= "button1_Url";
	private const string BUTTON1_TEXT_KEY 					= "button1_Text";
	private const string BUTTON1_TEXTCOLOURR_KEY 			= "button1_TextColourR";
	private const string BUTTON1_TEXTCOLOURG_KEY 			= "button1_TextColourG";
	private const string BUTTON1_TEXTCOLOURB_KEY 			= "button1_TextColourB";
	private const string BUTTON1_TEXTCOLOURA_KEY 			= "button1_TextColourA";
	private const string BUTTON1_COLOURR_KEY 				= "button1_ColourR";
	private const string BUTTON1_COLOURG_KEY 				= "button1_ColourG";
	private const string BUTTON1_COLOURB_KEY 				= "button1_ColourB";
	private const string BUTTON1_COLOURA_KEY 				= "button1_ColourA";
	private const string BUTTON1_POSITIONX_ONTARGET_KEY 	= "button1_PositionX_OnTarget";
	private const string BUTTON1_POSITIONY_ONTARGET_KEY 	= "button1_PositionY_OnTarget";
	private const string BUTTON1_POSITIONZ_ONTARGET_KEY 	= "button1_PositionZ_OnTarget";
	private const string BUTTON1_POSITIONX_ONSCREEN_KEY 	= "button1_PositionX_OnScreen";
	private const string BUTTON1_POSITIONY_ONSCREEN_KEY 	= "button1_PositionY_OnScreen";
	private const string BUTTON1_POSITIONZ_ONSCREEN_KEY 	= "button1_PositionZ_OnScreen";

	//Keys for button2 types
	private const string BUTTON2_STATUS_KEY 				= "button2_Status";
	/// <summary>
	/// The second button has its own key set and setters, so a button2 key never reaches a button1
	/// setter; the same holds for button3 below.
	/// </summary>
	private const string BUTTON2_TYPE_KEY 					= "button2_Type";
	private const string BUTTON2_ACTIONPATH_KEY 			= "button2_ActionPath";
	private const string BUTTON2_URL_KEY 					= "button2_Url";
	private const string BUTTON2_TEXT_KEY 					= "button2_Text";
	private const string BUTTON2_TEXTCOLOURR_KEY 			= "button2_TextColourR";
	private const string BUTTON2_TEXTCOLOURG_KEY 			= "button2_TextColourG";
	private const string BUTTON2_TEXTCOLOURB_KEY 			= "button2_TextColourB";
	private const string BUTTON2_TEXTCOLOURA_KEY 			= "button2_TextColourA";
	private const string BUTTON2_COLOURR_KEY 				= "button2_ColourR";
	private const string BUTTON2_COLOURG_KEY 				= "button2_ColourG";
	private const string BUTTON2_COLOURB_KEY 				= "button2_ColourB";
	private const string BUTTON2_COLOURA_KEY 				= "button2_ColourA";
	private const string BUTTON2_POSITIONX_ONTARGET_KEY 	= "button2_PositionX_OnTarget";
	private const string BUTTON2_POSITIONY_ONTARGET_KEY 	= "button2_PositionY_OnTarget";
	private const string BUTTON2_POSITIONZ_ONTARGET_KEY 	= "button2_PositionZ_OnTarget";
	private const string BUTTON2_POSITIONX_ONSCREEN_KEY 	= "button2_PositionX_OnScreen";
	private const string BUTTON2_POSITIONY_ONSCREEN_KEY 	= "button2_PositionY_OnScreen";
	private const string BUTTON2_POSITIONZ_ONSCREEN_KEY 	= "button2_PositionZ_OnScreen";

	//Keys for button3 types
	private const string BUTTON3_STATUS_KEY 				= "button3_Status";
	/// <summary>
	/// Button3 uses the same layout as button1 and button2: status, type, action path, URL and text
	/// as strings, colours as bytes, positions as floats.
	/// </summary>
	private const string BUTTON3_TYPE_KEY 					= "button3_Type";
	private const string BUTTON3_ACTIONPATH_KEY 			= "button3_ActionPath";
	private const string BUTTON3_URL_KEY 					= "button3_Url";
	private const string BUTTON3_TEXT_KEY 					= "button3_Text";
	private const string BUTTON3_TEXTCOLOURR_KEY 			= "button3_TextColourR";
	private const string BUTTON3_TEXTCOLOURG_KEY 			= "button3_TextColourG";
	private const string BUTTON3_TEXTCOLOURB_KEY 			= "button3_TextColourB";
	private const string BUTTON3_TEXTCOLOURA_KEY 			= "button3_TextColourA";
	private const string BUTTON3_COLOURR_KEY 				= "button3_ColourR";
	private const string BUTTON3_COLOURG_KEY 				= "button3_ColourG";
	private const string BUTTON3_COLOURB_KEY 				= "button3_ColourB";
	private const string BUTTON3_COLOURA_KEY 				= "button3_ColourA";
	private const string BUTTON3_POSITIONX_ONTARGET_KEY 	= "button3_PositionX_OnTarget";
	private const string BUTTON3_POSITIONY_ONTARGET_KEY 	= "button3_PositionY_OnTarget";
	private const string BUTTON3_POSITIONZ_ONTARGET_KEY 	= "button3_PositionZ_OnTarget";
	private const string BUTTON3_POSITIONX_ONSCREEN_KEY 	= "button3_PositionX_OnScreen";
	private const string BUTTON3_POSITIONY_ONSCREEN_KEY 	= "button3_PositionY_OnScreen";
	private const string BUTTON3_POSITIONZ_ONSCREEN_KEY 	= "button3_PositionZ_OnScreen";

	/// <summary>
	/// The constructor does nothing, so nothing has to be set up before calling ParseString.
	/// </summary>
	public JSONParser ()
	{
	}

	//Takes a JSON string in the form of a key/value pair in quotation marks (e.g. "target_type": "vuforiaServer", ) and writes it into the right strings
	public ARData ParseString(string val)
	{
		// A fresh result is made on each call. Fields whose keys are absent from the input keep
		// the values a new ARData starts with, because nothing here clears or defaults them.
		ARData dataToReturn = new ARData();

		//Split the string up by commas to seperate lines; a comma inside a quoted value stays in it
		string[] toParseLines = Regex.Split(val, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

		// The split regex breaks at a comma only when the number of quote characters from that
		// comma to the end of the input is even. In {"a": "x,y", "b": "1"} the comma inside x,y is
		// followed by five quotes, an odd count, so it stays; the comma after "x,y" is followed by
		// four, so the split happens there. Braces and spaces stay attached to the pieces, as in
		// {"a": "x,y", and GetJSONValue drops them later.
		foreach (string line in toParseLines) 
		{
			// Only the first colon separates key from value, so a value, a URL included, keeps every colon in it.
			string[] thisLineSplit = line.Split (new char[] { ':' }, 2);

			//If this line is valid
			if(thisLineSplit.Length > 1)
			{
				// This is reached only when the piece held a colon; a piece such as " }" left
				// after a trailing comma has none and is skipped. The key goes through the same
				// quote stripping as the values. For {"target_Name" the quotes sit at indexes 1
				// and 13, so the 11 characters of target_Name are kept and the brace is dropped. A
				// key half with fewer than two quote characters makes GetJSONValue throw.
				string thisLineKey = GetJSONValue(thisLineSplit[0]);
				// The chain compares with string.Equals, which is ordinal and case-sensitive, and
				// since no two constants are equal, at most one branch runs per piece. A key that
				// matches no branch falls through with no action and no error. If a key appears
				// twice in the input, its setter is called once per occurrence, in input order.
				if(thisLineKey.Equals(TARGET_NAME_KEY)) 
				{
					// String values arrive exactly as written between the quotes, inner spaces
					// included. Escape sequences such as \n are not decoded, so their backslashes
					// stay in the text.
					dataToReturn.SetTargetName(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(TARGET_TYPE_KEY)) 
				{
					// The target type is not checked here; any text between the quotes is passed
					// on, and "" gives an empty string.
					dataToReturn.SetTargetType(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(TARGET_SUPPORT_EXPAND_KEY)) 
				{
					// The expand flag is taken as text; nothing here decides which spellings mean
					// enabled.
					dataToReturn.SetTargetSupportExpand(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON_SETUP_ONFOUND_KEY)) 
				{
					// The OnFound and OnExpand setup values go to separate setters, and the parser
					// does not link one to the other.
					dataToReturn.SetButtonSetupOnFound(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON_SETUP_ONEXPAND_KEY)) 
				{
					dataToReturn.SetButtonSetupOnExpand(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(LOGO_SETUP_ONFOUND_KEY)) 
				{
					dataToReturn.SetLogoSetupOnFound(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(LOGO_SETUP_ONEXPAND_KEY)) 
				{
					dataToReturn.SetLogoSetupOnExpand(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(VIDEO_URL_KEY)) 
				{
					// URLs are not validated or trimmed beyond the quote stripping, so spaces
					// inside the quotes stay in the stored value.
					dataToReturn.SetVideoUrl(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(VIDEO_LOOP_KEY)) 
				{
					dataToReturn.SetVideoLoop(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(VIDEO_SCALEX_KEY)) 
				{
					// float.Parse reads the invariant culture, so the decimal separator is a period
					// whatever the device settings. Text that is empty or not a number throws
					// FormatException and ends the whole parse.
					dataToReturn.SetVideoScaleX(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_SCALEY_KEY)) 
				{
					// NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal
					// point and an exponent, but no thousands separator. So " -1.5 " gives -1.5
					// and "2e-1" gives 0.2, while "1,5" is kept whole by the split because its
					// comma is quoted and then throws FormatException.
					dataToReturn.SetVideoScaleY(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_SCALEZ_KEY)) 
				{
					dataToReturn.SetVideoScaleZ(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONX_ONTARGET_KEY)) 
				{
					// A number written without quotes, such as 0.05, leaves GetJSONValue no quotes
					// to cut between, so it throws before float.Parse runs; the value must be
					// written as "0.05".
					dataToReturn.SetVideoPositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetVideoPositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetVideoPositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONX_ONTARGET_KEY)) 
				{
					// Rotation values are passed exactly as parsed, with no wrapping or range
					// limit, so "450" reaches the setter as 450.
					dataToReturn.SetVideoRotationXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetVideoRotationYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetVideoRotationZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONX_ONSCREEN_KEY)) 
				{
					// The OnScreen setters are called whether or not the matching OnTarget values
					// were present.
					dataToReturn.SetVideoPositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetVideoPositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_POSITIONZ_ONSCREEN_KEY)) 
				{
					dataToReturn.SetVideoPositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetVideoRotationXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetVideoRotationYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(VIDEO_ROTATIONZ_ONSCREEN_KEY)) 
				{
					// Each rotation axis is a separate key, so an input giving only Y calls only
					// the Y setter.
					dataToReturn.SetVideoRotationZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_URLIOS_KEY)) 
				{
					dataToReturn.SetModelUrlIos(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_URLANDROID_KEY)) 
				{
					dataToReturn.SetModelUrlAndroid(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_NAME_KEY)) 
				{
					dataToReturn.SetModelName(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_VERSION_KEY)) 
				{
					// int.Parse here uses the current culture and integer style, which allows a
					// sign and surrounding whitespace. "7" gives 7, but "7.0" throws
					// FormatException and "2147483648" throws OverflowException.
					dataToReturn.SetModelVersion(int.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(MODEL_INTERACTION_ONFOUND_KEY)) 
				{
					dataToReturn.SetModelInteractionOnFound(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_INTERACTION_ONEXPAND_KEY)) 
				{
					dataToReturn.SetModelInteractionOnExpand(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_SPINTYPE_KEY)) 
				{
					dataToReturn.SetModelSpinType(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(MODEL_SCALEX_KEY)) 
				{
					// A zero or negative scale is passed through unchanged; the parser applies no
					// range check to any float.
					dataToReturn.SetModelScaleX(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_SCALEY_KEY)) 
				{
					dataToReturn.SetModelScaleY(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_SCALEZ_KEY)) 
				{
					dataToReturn.SetModelScaleZ(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONX_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelPositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelPositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelPositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONX_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelRotationXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelRotationYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetModelRotationZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetModelPositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetModelPositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_POSITIONZ_ONSCREEN_KEY)) 
				{
					dataToReturn.SetModelPositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetModelRotationXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetModelRotationYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(MODEL_ROTATIONZ_ONSCREEN_KEY)) 
				{
					// This is the last model branch, so any other key starting with model_ matches
					// nothing and is ignored.
					dataToReturn.SetModelRotationZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(GREENSCREEN_COLOURR_KEY)) 
				{
					// byte.Parse uses the current culture and accepts only whole numbers from 0 to
					// 255. "200" gives 200, "256" or "-1" throws OverflowException, and "0.5"
					// throws FormatException.
					dataToReturn.SetGreenscreenColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(GREENSCREEN_COLOURG_KEY)) 
				{
					dataToReturn.SetGreenscreenColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(GREENSCREEN_COLOURB_KEY)) 
				{
					dataToReturn.SetGreenscreenColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(GREENSCREEN_COLOURA_KEY)) 
				{
					// The alpha channel follows the same 0 to 255 rule as the other channels, so
					// "255" is the largest value accepted.
					dataToReturn.SetGreenscreenColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(GREENSCREEN_SENSITIVITY_KEY)) 
				{
					// Unlike the channels above, sensitivity is a float read in the invariant
					// culture, so "0.25" parses the same under any device culture.
					dataToReturn.SetGreenscreenSensitivity(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(GREENSCREEN_SMOOTH_KEY)) 
				{
					dataToReturn.SetGreenscreenSmooth(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_URL_KEY)) 
				{
					// The logo URL is passed through as text, and nothing here checks its form.
					dataToReturn.SetLogoUrl(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONX_ONTARGET_KEY)) 
				{
					dataToReturn.SetLogoPositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetLogoPositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetLogoPositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetLogoPositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetLogoPositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(LOGO_POSITIONZ_ONSCREEN_KEY)) 
				{
					// The logo keys end here, so any other key starting with logo_ is ignored
					// without error.
					dataToReturn.SetLogoPositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_STATUS_KEY)) 
				{
					// Status, type, action path and text are kept as raw strings, colons and commas
					// included.
					dataToReturn.SetButton1Status(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON1_TYPE_KEY)) 
				{
					dataToReturn.SetButton1Type(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON1_ACTIONPATH_KEY)) 
				{
					dataToReturn.SetButton1ActionPath(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON1_URL_KEY)) 
				{
					// A button's URL and action path are set independently; the parser does not
					// pick one over the other.
					dataToReturn.SetButton1Url(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON1_TEXT_KEY)) 
				{
					dataToReturn.SetButton1Text(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON1_TEXTCOLOURR_KEY)) 
				{
					// Text colour and button colour are separate groups of four bytes. Each
					// channel must be 0 to 255, or the whole parse throws.
					dataToReturn.SetButton1TextColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_TEXTCOLOURG_KEY)) 
				{
					dataToReturn.SetButton1TextColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_TEXTCOLOURB_KEY)) 
				{
					dataToReturn.SetButton1TextColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_TEXTCOLOURA_KEY)) 
				{
					dataToReturn.SetButton1TextColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_COLOURR_KEY)) 
				{
					dataToReturn.SetButton1ColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_COLOURG_KEY)) 
				{
					dataToReturn.SetButton1ColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_COLOURB_KEY)) 
				{
					dataToReturn.SetButton1ColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_COLOURA_KEY)) 
				{
					// A channel given as a word such as "red" throws FormatException and aborts
					// the whole parse, so the values already read in this call are lost with it.
					dataToReturn.SetButton1ColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONX_ONTARGET_KEY)) 
				{
					// Button positions are floats parsed like the video ones; buttons have no
					// scale or rotation keys here.
					dataToReturn.SetButton1PositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton1PositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton1PositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton1PositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton1PositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON1_POSITIONZ_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton1PositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_STATUS_KEY)) 
				{
					// The button2 branches mirror button1 one for one, each with its own key
					// constant and setter, so editing one button's handling leaves the others
					// unchanged.
					dataToReturn.SetButton2Status(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON2_TYPE_KEY)) 
				{
					dataToReturn.SetButton2Type(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON2_ACTIONPATH_KEY)) 
				{
					dataToReturn.SetButton2ActionPath(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON2_URL_KEY)) 
				{
					dataToReturn.SetButton2Url(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON2_TEXT_KEY)) 
				{
					dataToReturn.SetButton2Text(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON2_TEXTCOLOURR_KEY)) 
				{
					dataToReturn.SetButton2TextColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_TEXTCOLOURG_KEY)) 
				{
					dataToReturn.SetButton2TextColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_TEXTCOLOURB_KEY)) 
				{
					dataToReturn.SetButton2TextColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_TEXTCOLOURA_KEY)) 
				{
					dataToReturn.SetButton2TextColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_COLOURR_KEY)) 
				{
					dataToReturn.SetButton2ColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_COLOURG_KEY)) 
				{
					dataToReturn.SetButton2ColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_COLOURB_KEY)) 
				{
					dataToReturn.SetButton2ColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_COLOURA_KEY)) 
				{
					dataToReturn.SetButton2ColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONX_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton2PositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton2PositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton2PositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton2PositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton2PositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON2_POSITIONZ_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton2PositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_STATUS_KEY)) 
				{
					// The button3 branches follow the same pattern. There are no branches beyond
					// button3, so a button4 key is ignored.
					dataToReturn.SetButton3Status(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON3_TYPE_KEY)) 
				{
					dataToReturn.SetButton3Type(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON3_ACTIONPATH_KEY)) 
				{
					dataToReturn.SetButton3ActionPath(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON3_URL_KEY)) 
				{
					dataToReturn.SetButton3Url(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON3_TEXT_KEY)) 
				{
					dataToReturn.SetButton3Text(GetJSONValue(thisLineSplit[1]));
				}
				else if(thisLineKey.Equals(BUTTON3_TEXTCOLOURR_KEY)) 
				{
					dataToReturn.SetButton3TextColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_TEXTCOLOURG_KEY)) 
				{
					dataToReturn.SetButton3TextColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_TEXTCOLOURB_KEY)) 
				{
					dataToReturn.SetButton3TextColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_TEXTCOLOURA_KEY)) 
				{
					dataToReturn.SetButton3TextColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_COLOURR_KEY)) 
				{
					dataToReturn.SetButton3ColourR(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_COLOURG_KEY)) 
				{
					dataToReturn.SetButton3ColourG(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_COLOURB_KEY)) 
				{
					dataToReturn.SetButton3ColourB(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_COLOURA_KEY)) 
				{
					dataToReturn.SetButton3ColourA(byte.Parse(GetJSONValue(thisLineSplit[1])));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONX_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton3PositionXOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONY_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton3PositionYOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONZ_ONTARGET_KEY)) 
				{
					dataToReturn.SetButton3PositionZOnTarget(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONX_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton3PositionXOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONY_ONSCREEN_KEY)) 
				{
					dataToReturn.SetButton3PositionYOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
				else if(thisLineKey.Equals(BUTTON3_POSITIONZ_ONSCREEN_KEY)) 
				{
					// The chain ends with no else, so an unmatched key just moves the loop on to
					// the next piece.
					dataToReturn.SetButton3PositionZOnScreen(float.Parse(GetJSONValue(thisLineSplit[1]), NumberStyles.Float, CultureInfo.InvariantCulture));
				}
			}
		}

		// This is reached only when every matched value converted. An empty input yields one empty
		// piece with no colon, so an untouched ARData comes back. A null input instead makes
		// Regex.Split throw ArgumentNullException.
		return dataToReturn;
	}

	/// <summary>
	/// Returns the text strictly between the first and last double quote of its argument, ignoring
	/// everything outside them, such as spaces, braces and the colon. Quotes in between are kept,
	/// so for  "a"b"  it returns a"b. It needs at least two quote characters; otherwise the
	/// computed length is -1 and Substring throws ArgumentOutOfRangeException.
	/// </summary>
	private string GetJSONValue(string val) 
	{
		// IndexOf gives -1 when the text holds no quote character.
		int firstQuote = val.IndexOf ('\"');
		// With only one quote character, both indexes are equal and the length below comes out as
		// -1.
		int lastQuote = val.LastIndexOf ('\"');

		//Length from the first to last quote is the number of characters between the quotes + 1 => Subtract one from this value
		int valueLength = lastQuote - (firstQuote + 1);

		// For  "abc"  the quotes sit at 1 and 5, so the length is 5 - 2 = 3 and Substring(2, 3)
		// gives abc; for "" the length is 0 and the result is empty.
		return val.Substring (firstQuote + 1, valueLength);
	}
}
