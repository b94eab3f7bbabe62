/*
 * Shows a timed loading screen: Start sets the label to 00%, begins loading gameScene
 * asynchronously and has LoadingText run every second, starting one second in.
 */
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
	/// <summary>
	/// Counts LoadingText calls; values 0 to 9 pick the next percentage and texture.
	/// </summary>
	int step;
	int time;
	float check;
	bool showAdStil;
	private static bool created = false;
	void Start()
	{
		step = 0;
		showAdStil = false;
		perLabel.text = "00%";
		per.mainTexture = perText[0];
		oh = 1;
		InvokeRepeating("LoadingText", 1.0f, 1.0f);
		async = Application.LoadLevelAsync("gameScene");


		
	}
	
	/// <summary>
	/// Each call moves one step, showing 10% to 100% with perText[0] to perText[9], so perText
	/// needs ten textures. The figure follows the clock, not async.progress. After ten calls step
	/// is 10 and later calls change nothing.
	/// </summary>
	private void LoadingText()
	{
		if(step >= 0 && step < 1)
		{
			perLabel.text ="10%";
			per.mainTexture = perText[0];
			step = step+ 1;
		}
		else if(step >= 1 && step < 2)
		{
			perLabel.text = "20%";
			per.mainTexture = perText[1];
			step = step+ 1;
		}
		else if(step >= 2 && step < 3)
		{
			perLabel.text = "30%";
			per.mainTexture = perText[2];
			step = step+ 1;
		}
		else if(step >= 3 && step < 4)
		{
			perLabel.text ="40%";
			per.mainTexture = perText[3];
			step = step+ 1;
		}
		else if(step >= 4 && step < 5)
		{
			perLabel.text = "50%";
			per.mainTexture = perText[4];
			step = step+ 1;
		}
		else if(step >= 5 && step < 6)
		{
			perLabel.text = "60%";
			per.mainTexture = perText[5];
			step = step+ 1;
		}
		else if(step >= 6 && step < 7)
		{
			perLabel.text ="70%";
			per.mainTexture = perText[6];
			step = step+ 1;
		}
		else if(step >= 7 && step < 8)
		{
			perLabel.text = "80%";
			per.mainTexture = perText[7];
			step = step+ 1;
		}
		else if(step >= 8 && step < 9)
		{
			perLabel.text = "90%";
			per.mainTexture = perText[8];
			step = step+ 1;
		}
		else if(step >= 9 && step <10)
		{
			perLabel.text ="100%";
			per.mainTexture = perText[9];
			step = step+ 1;
		}
		else
		{
		}
	}
	
	
}
