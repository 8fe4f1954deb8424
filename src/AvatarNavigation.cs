/*
 * Lets the player set a name and choose an avatar from male or female image lists, showing one
 * image at a time and saving the choice in PlayerPrefs. The saved value is the chosen GameObject's
 * name. LoadCurrentImage reads it as a first letter plus an index, so "M2" reopens male index 2,
 * and any other letter selects the female list. Next and Previous re-sync currentIndex from
 * whichever image is active before stepping. LoadCategoryScene saves the name and avatar, then
 * loads the check scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AvatarNavigation : MonoBehaviour {
	public InputField nameText;
	public static string selectedAvatar;
	int currentIndex;
	public List<GameObject> MaleImageList = new List<GameObject> ();
	public List<GameObject> FemaleImageList = new List<GameObject> ();
	bool showMale = true;

	void Start () {
		nameText.text = PlayerPrefs.GetString("name", string.Empty);
		LoadCurrentImage();
	}

	public void SaveCurrentImage()
	{
		if(showMale)
		{
			selectedAvatar = MaleImageList[currentIndex].gameObject.name;
		}
		else
		{
			selectedAvatar = FemaleImageList[currentIndex].gameObject.name;
		}
		PlayerPrefs.SetString("playerAvatar", selectedAvatar);
	}

	void LoadCurrentImage()
	{
		string savedAvatar = PlayerPrefs.GetString("playerAvatar", string.Empty);
		// An empty saved value defaults to the male list at index 0.
		showMale = savedAvatar.Equals(string.Empty) || savedAvatar[0].ToString().Equals("M");

		if(savedAvatar.Equals(string.Empty))
		{
			SetCurrentIndex(0);
		}
		else
		{
			SetCurrentIndex(int.Parse(savedAvatar.Substring(1)));
		}

		if(showMale)
		{
			ShowMaleImage(currentIndex);
		}
		else
		{
			ShowFemaleImage(currentIndex);
		}
	}

	public void Next()
	{
		List<GameObject> imageList = showMale ? MaleImageList : FemaleImageList;
		// If several images are active the last one wins; if none is active, currentIndex keeps
		// its value.
		for(int i = 0; i < imageList.Count; i++)
		{
			if(imageList[i].activeInHierarchy)
			{
				SetCurrentIndex(i);
			}
		}
		imageList[currentIndex].SetActive(false);
		// Wraps from the last image back to the first.
		if(currentIndex == imageList.Count - 1)
		{
			currentIndex = 0;
		}
		else
		{
			currentIndex++;
		}
		imageList[currentIndex].SetActive(true);
	}

	public void Previous()
	{
		List<GameObject> imageList = showMale ? MaleImageList : FemaleImageList;
		for(int i = 0; i < imageList.Count; i++)
		{
			if(imageList[i].activeInHierarchy)
			{
				SetCurrentIndex(i);
			}
		}
		Debug.Log ("Current Index " + currentIndex);
		imageList[currentIndex].SetActive(false);
		// Wraps from the first image to the last.
		if(currentIndex == 0)
		{
			currentIndex = imageList.Count - 1;
		}
		else
		{
			currentIndex--;
		}
		imageList[currentIndex].SetActive(true);
	}

	public void ShowMaleImage()
	{
		showMale = true;
		SetCurrentIndex(0);
		ShowMaleImage(0);
	}

	/// <summary>
	/// Hides every female image and shows only the male image at index; an index out of range
	/// leaves all images hidden.
	/// </summary>
	void ShowMaleImage(int index)
	{
		foreach(GameObject image in FemaleImageList)
		{
			image.SetActive(false);
		}
		for(int i = 0; i < MaleImageList.Count; i++)
		{
			MaleImageList[i].SetActive(i == index);
		}
	}

	public void ShowFemaleImage()
	{
		showMale = false;
		SetCurrentIndex(0);
		ShowFemaleImage(0);
	}

	void ShowFemaleImage(int index)
	{
		foreach(GameObject image in MaleImageList)
		{
			image.SetActive(false);
		}
		for(int i = 0; i < FemaleImageList.Count; i++)
		{
			FemaleImageList[i].SetActive(i == index);
		}
	}

	public void LoadCategoryScene()
	{
		SaveName();
		SaveCurrentImage();
		Load.Instance().CheckLoadScene("CheckScene");
	}

	void SaveName()
	{
		nameselect.player1_name = nameText.text;
		PlayerPrefs.SetString("name", nameText.text);
	}

	void SetCurrentIndex(int index)
	{
		currentIndex = index;
	}
}
