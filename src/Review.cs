/*
 * Sends the player to one of three outside places from button handlers: a review page whose URL is
 * read from Act.ActData, a fixed link, or a mail draft for bug reports. Start fills in the URLs,
 * address and subject, so the handlers rely on it having run first. Each Pre handler first sets
 * AdInterstitial.IsExclusion when AdUtility.IsAd is true, then calls ReviewAction with its menu
 * name.
 */
using UnityEngine;

public class Review : MonoBehaviour {

	public string subject;

	private string review_url = string.Empty;
	private string asobi_url = string.Empty;

	public string email = "None";


	void Start()
	{
		
		/***********プレビューURL***********/
		review_url = Act.ActData.GetString("reviewurl");
		asobi_url = "http://link.example/asobi";

		email = "support@mail.example";
		subject = "ひみつきち：不具合報告";
		// EscapeURL turns spaces into '+', and a mailto subject would show that literally, so '+'
		// is replaced with %20.
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject += "verandroid_102";
	}

	public void PreReview()
	{
        if (AdUtility.IsAd)
        {
            AdInterstitial.IsExclusion = true;
        }
        ReviewAction("Review");
	}

	public void PreAsobi()
	{
        if (AdUtility.IsAd)
        {
            AdInterstitial.IsExclusion = true;
        }
        ReviewAction("Asobi");
	}

	public void PreReport()
	{
        if (AdUtility.IsAd)
        {
            AdInterstitial.IsExclusion = true;
        }
        ReviewAction("Report");
	}

	void ReviewAction(string menu)
	{
		switch(menu)
		{
		case "Review":
			if(PlayerPrefs.GetInt("ReviewFin") != 1)
			{
				PlayerPrefs.SetInt("ReviewFin",1);
				Application.OpenURL(review_url);
			}
			else if(PlayerPrefs.GetInt("ReviewFin") == 1)
			{
				Application.OpenURL(review_url);
			}
			break;
		case "Report":
			Application.OpenURL("mailto:" + email + "?subject=" + subject);
			break;
		case "Asobi":
			Application.OpenURL(asobi_url);
			break;
		}
	}
}
