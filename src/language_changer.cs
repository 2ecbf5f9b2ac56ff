/*
 * Shows the entry of texts or textures chosen by the stored language index on this object's Text
 * or Image. The index is static and read from PlayerPrefs in Awake, with 1 as the default. It is
 * applied on Start, on every enable and on change_runtime, and index 5 text goes through
 * ArabicFixer.Fix first.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class language_changer : MonoBehaviour {

	public string[] texts;
	public Sprite[] textures;

	Image my_image;
	Text my_text;
	/// <summary>
	/// Shared by all instances, so setting it once and calling change_runtime on each updates them
	/// all; each array in use must have an element at this index.
	/// </summary>
	public static int language_number=0;


	void Awake(){
		
		if(!PlayerPrefs.HasKey("language_selected")){
			PlayerPrefs.SetInt("language_selected", 1);
		}
		
		language_number=PlayerPrefs.GetInt("language_selected");
		
		if(GetComponent<Image>()!=null){
			my_image=GetComponent<Image>();
		}
		if(GetComponent<Text>()!=null){
			my_text=GetComponent<Text>();			
		}
		
	}

	void OnEnable(){
		if(my_text!=null){
			my_text.text= texts[language_number] ;
			
			if(language_number==5){
				my_text.text = ArabicFixer.Fix(texts[language_number]);	
			}
		}
		if(my_image!=null){
			my_image.sprite= textures[language_number];
		}
	}

	void Start () {
		
		if(my_text!=null){
			my_text.text= texts[language_number] ;
			
			if(language_number==5){
				my_text.text = ArabicFixer.Fix(texts[language_number]);	
			}
		}
		if(my_image!=null){
			my_image.sprite= textures[language_number];
		}
	}

	/// <summary>
	/// Reapplies the current index after it changes at runtime.
	/// </summary>
	public void change_runtime()
	{
		if(my_text!=null){
			my_text.text= texts[language_number] ;
			
			if(language_number==5){
				my_text.text = ArabicFixer.Fix(texts[language_number]);	
			}
		}
		if(my_image!=null){
			my_image.sprite= textures[language_number];
		}
		
	}
}
