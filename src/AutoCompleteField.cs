using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab completes the word just typed before the caret with the first dictionary entry that starts
/// with it, ignoring case.
/// </summary>
public class AutoCompleteField : MonoBehaviour{

	// public reference to the input field
	public InputField inputField;								

	// the list of possible matches
	private ArrayList possibleWords;							

	// predefined dictionary
	private string[] dictionary = {								
									"dopredu ",
									"vlavo ",
									"vlavobok ",
									"vpravo ",
									"vpravobok ",
									"zobrat ",
									"opakuj  [  ]",
									};
	// starting position of the saved token
	private int spacePosition = -1;								
	
	// saved position from previous frame
	private int caretPosition;									

	// caret position the matches were found for
	private int matchPosition = -1;

	void Start() {
		// register event listeners
		inputField.onValueChange.AddListener(delegate {ValueChangeCheck();});						
		possibleWords = new ArrayList(dictionary.Length);
		caretPosition = inputField.caretPosition;
	}

	void Update() {
		// wait for tab and check if any word matches
		if (Input.GetKeyDown(KeyCode.Tab) && possibleWords.Count != 0 && caretPosition == matchPosition) {			
			// first matching word
			string bestMatch = dictionary[(int)possibleWords[0]];					
			
			// find the starting position
			spacePosition = -1;														
			// Scan back from the caret to the nearest space. A result of -1 means the word starts
			// at the beginning of the text.
			for (int i = (caretPosition - 1); i >= 0; i--) {
				if ( inputField.text[i] == ' ') {
					spacePosition = i;
					break;
				}
			}

			// Replace the typed prefix with the full entry. For example, with text "dop", caret 3
			// and space -1, 3 characters are removed at 0 and "dopredu " is inserted.
			inputField.text = inputField.text.Remove((spacePosition+1),(caretPosition - spacePosition - 1));
			inputField.text = inputField.text.Insert(spacePosition + 1, bestMatch); 
			// display
			if(bestMatch == "opakuj  [  ]") {
				// The caret ends 5 characters before the end of the entry. Inserted at 0, it goes
				// to 7, between the two spaces after "opakuj".
				inputField.caretPosition = spacePosition + bestMatch.Length - 4;
			}else { 
				// The caret lands right after the entry's trailing space.
				inputField.caretPosition = spacePosition + bestMatch.Length + 1;
			}
			
		}
		// save current state
		caretPosition = inputField.caretPosition;
	}

	private void ValueChangeCheck() {
		possibleWords.Clear();

		// caretPosition is still the previous frame's value here, so matching runs only when that
		// position lies inside the text.
		if (caretPosition != -1 && inputField.text.Length > caretPosition) {
			// part of word that has to be matched
			string search = string.Empty;						

			// get last space character position
			spacePosition = -1;									
			for (int i = (caretPosition - 1); i >= 0; i--) {
				if ( inputField.text[i] == ' ') {
					spacePosition = i;
					break;
				}
			}
			// create search string
			if (spacePosition != -1) 
				search = inputField.text.Substring(spacePosition + 1, caretPosition - spacePosition);
			else { 
				search = inputField.text;
				spacePosition = -1;
			}

			// the matches hold for the caret just after the typed character
			matchPosition = caretPosition + 1;

			// for each word in dictionary
			for (int i = 0; i < dictionary.Length; i++) {					
				// if word starts with string that has to be matched
				if (dictionary[i].StartsWith(search, true, null)) {			
					// Dictionary indexes are stored, not words, and Update uses the first match.
					possibleWords.Add(i);
				}
			}
		}
	}
}
