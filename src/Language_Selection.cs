/*
 * Fills a dropdown from a text asset whose lines have the form "language:translations". When the
 * choice changes, it writes the chosen line's translations into the welcome and play labels. Start
 * and each change rebuild everything in this order: clear the lists and options, parse the asset,
 * then add the options.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Language_Selection : MonoBehaviour
{
	[SerializeField]
	private TextAsset language_text;

	[SerializeField]
	private Dropdown language_dropdown;

	[SerializeField]
	private Text welcome_text;
	[SerializeField]
	private Text play_text;

	private ArrayList languages;
	private ArrayList translated_list;

	// Start is called before the first frame update
	void Start()
	{
		ResetLanguageList();
		ExtractLanguage();
		SetLanguageOptions();
		language_dropdown.onValueChanged.AddListener(delegate
        {
			DropdownValueChanged();
        });
	}
	public void ExtractLanguage()
    {
		// Lines without a colon are skipped. Only the part before the first colon and the part
		// between the first and second colons are kept; for example, "X:a,b" gives language X and
		// translations "a,b".
		string[] list_of_languages = language_text.text.Split('\n');
		foreach (string line in list_of_languages) {
			Debug.Log(line);
			string[] temp_split = line.Split(':');
			if (temp_split.Length < 2) continue;

			languages.Add(temp_split[0]);
			translated_list.Add(temp_split[1]);
		}
	}
	public void SetLanguageOptions()
    {
		List<string> dropdown_options = new List<string>();
		foreach(string i in languages)
        {
			dropdown_options.Add(i);
        }
		language_dropdown.AddOptions(dropdown_options);
	}

	private void DropdownValueChanged()
    {
		// Get the value from the dropdown-list, before ClearOptions resets it, set it back, and use
		// it as the index into the translations. Index 0 is mapped to index 1.
		int index_number = language_dropdown.value;
		ResetLanguageList();
		ExtractLanguage();
		SetLanguageOptions();
		language_dropdown.SetValueWithoutNotify(index_number);
		index_number = (index_number == 0) ? 1 : index_number;
		// The translations are split on commas. The first goes to welcome_text and the second to
		// play_text, so each line needs at least two.
		string[] list_of_translated_words = translated_list[index_number].ToString().Split(',');
		welcome_text.text = list_of_translated_words[0];
		play_text.text = list_of_translated_words[1];
	}

	public void ResetLanguageList()
    {
		languages = new ArrayList();
		translated_list = new ArrayList();
		// The dropdown options are cleared here as well, which resets the current value; that is
		// why the value is saved before the rebuild.
		language_dropdown.ClearOptions();
	}
}
