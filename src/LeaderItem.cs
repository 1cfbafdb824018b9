/*
 * Fills one leaderboard row's labels and picture, or strips the row down to an empty blank. The
 * picture comes from a PNG cached under the persistent data path, named by the row id, or it is
 * downloaded by a coroutine that then writes that file. Rows without a bonus lose their bonus
 * button.
 */
using UnityEngine;
using System.Collections;

public class LeaderItem : MonoBehaviour {
    private string pictureUrl;
    private bool bBlank;
    private string id;
    public GameObject bonusButton;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Runs as a coroutine started by InitLeader after pictureUrl and id are set; on a request
    /// error it logs and leaves the picture untouched.
    /// </summary>
    IEnumerator downloadImage()
    {
        Texture2D texture = new Texture2D(5, 5, TextureFormat.RGB24, false);
        WWW www = new WWW(pictureUrl);
        yield return www;
        
        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }
        www.LoadImageIntoTexture(texture);
		
		// image is loaded and we have the image at this point so grab it and store it away for use later
        byte[] bytes = texture.EncodeToPNG();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + id, bytes);

        GameObject pictureOb = this.transform.FindChild("picture").gameObject;
        pictureOb.GetComponent<UITexture>().mainTexture = texture;
        pictureOb.SetActive(true);
    
    }
    
    public void InitLeader(string name, string score, string _id, int rank, bool bUpdatePic, bool bBonus = false, int dailyScore = 0)
    {
        Debug.Log(name + " " + score + " " + _id);
        GameObject nameOb = this.transform.FindChild("name").gameObject;
        nameOb.GetComponent<UILabel>().text = name;

        GameObject scoreOb = this.transform.FindChild("score").gameObject;
        // score arrives already formatted as text, and N0 does not apply to a string, so the text
        // is shown unchanged.
        scoreOb.GetComponent<UILabel>().text = string.Format("{0:N0}", score);

        GameObject rankOb = this.transform.FindChild("rank").gameObject;
        rankOb.GetComponent<UILabel>().text = rank.ToString();

        // Only prefabs that have a dailyscore child show the daily score.
        if (this.transform.FindChild("dailyscore") != null)
        {
            GameObject dailyScoreOb = this.transform.FindChild("dailyscore").gameObject;
            dailyScoreOb.GetComponent<UILabel>().text = string.Format("{0:N0}", dailyScore);
        }

        id = _id;
        
        // The cached file is used unless a refresh is requested; a missing file also leads to a
        // download.
        if (!bUpdatePic && System.IO.File.Exists(Application.persistentDataPath + "/" + id))
        {
            byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + id);
            Texture2D tex = new Texture2D(5, 5, TextureFormat.RGB24, false);
            tex.LoadImage(bytes);

            GameObject pictureOb = this.transform.FindChild("picture").gameObject;
            pictureOb.GetComponent<UITexture>().mainTexture = tex;
            pictureOb.SetActive(true);
        }
        else
        {
            pictureUrl = string.Format("http://graph.facebook.com/" + id + "/picture");
            StartCoroutine(downloadImage());
        }

        // Without a bonus, the button object is destroyed rather than hidden.
        if (!bBonus)
        {
            Destroy(bonusButton);
        }
        else
        {
            bonusButton.SetActive(true);
        }

        
    }

    public void InitBlankLeader()
    {
        GameObject nameOb = this.transform.FindChild("name").gameObject;
        nameOb.GetComponent<UILabel>().text = string.Empty;

        GameObject scoreOb = this.transform.FindChild("score").gameObject;
        scoreOb.GetComponent<UILabel>().text = string.Empty;

        GameObject rankOb = this.transform.FindChild("rank").gameObject;
        rankOb.GetComponent<UILabel>().text = string.Empty;

        GameObject background = this.transform.FindChild("background").gameObject;
        Destroy(background);

        GameObject rankback = this.transform.FindChild("rankback").gameObject;
        Destroy(rankback);

        GameObject picture = this.transform.FindChild("picture").gameObject;
        Destroy(picture);

        // Disabling the collider leaves the blank row unclickable.
        this.GetComponent<BoxCollider>().enabled = false;
        Destroy(bonusButton);

        bBlank = true;
    }

    /// <summary>
    /// This parameterless overload removes the whole row; calls inside the class that pass an
    /// object still resolve to Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
