using UnityEngine;

public class loadingScript1 : MonoBehaviour
{
	int oh = 1;
	int ch = 5;
	public UITexture per;
	public UILabel perLabel;
	public Texture2D[] perText;
	int curTime;
	AsyncOperation async;
	int dh;
	int time;
	float check;
	bool showAdStil;
	private static bool created = false;
	/// <summary>
	/// Loading of gameScene starts at once; the percentage below moves on a fixed one-second timer
	/// and does not read async.progress.
	/// </summary>
	void Start()
	{
		dh = 0;
		showAdStil = false;
		perLabel.text = "00%";
		per.mainTexture = perText[0];
		oh = 1;
		InvokeRepeating("LoadingText", 1.0f, 1.0f);
		async = Application.LoadLevelAsync("gameScene");


		
	}
	
	private void LoadingText()
	{
		// Each call moves one step, so 100% shows after about ten seconds; perText needs at least
		// ten textures.
		if(dh >= 0 && dh < 1)
		{
			perLabel.text ="10%";
			per.mainTexture = perText[0];
			dh = dh+ 1;
		}
		else if(dh >= 1 && dh < 2)
		{
			perLabel.text = "20%";
			per.mainTexture = perText[1];
			dh = dh+ 1;
		}
		else if(dh >= 2 && dh < 3)
		{
			perLabel.text = "30%";
			per.mainTexture = perText[2];
			dh = dh+ 1;
		}
		else if(dh >= 3 && dh < 4)
		{
			perLabel.text ="40%";
			per.mainTexture = perText[3];
			dh = dh+ 1;
		}
		else if(dh >= 4 && dh < 5)
		{
			perLabel.text = "50%";
			per.mainTexture = perText[4];
			dh = dh+ 1;
		}
		else if(dh >= 5 && dh < 6)
		{
			perLabel.text = "60%";
			per.mainTexture = perText[5];
			dh = dh+ 1;
		}
		else if(dh >= 6 && dh < 7)
		{
			perLabel.text ="70%";
			per.mainTexture = perText[6];
			dh = dh+ 1;
		}
		else if(dh >= 7 && dh < 8)
		{
			perLabel.text = "80%";
			per.mainTexture = perText[7];
			dh = dh+ 1;
		}
		else if(dh >= 8 && dh < 9)
		{
			perLabel.text = "90%";
			per.mainTexture = perText[8];
			dh = dh+ 1;
		}
		else if(dh >= 9 && dh <10)
		{
			perLabel.text ="100%";
			per.mainTexture = perText[9];
			dh = dh+ 1;
		}
		else
		{
		}
	}
	
	
}
