/*
 * Replaces the attached UILabel text with enText unless the system language is Japanese.
 */
using UnityEngine;

public class locaraizText : MonoBehaviour
{
		public string enText;

		void Start ()
		{
				if (Application.systemLanguage.ToString () != "Japanese") {
						GetComponent<UILabel> ().text = enText;
				}
		}
}
