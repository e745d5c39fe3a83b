/*
 * Fills two NGUI labels with the multiplayer prize table and the entry fee, taking payouts from
 * Multiplayer.winningCoins and the fee from Multiplayer.entryCoins. Start does this once for
 * whichever toggle in tog is on, after a short wait. OnTabClick redoes it when a tab toggle fires,
 * choosing the table by that toggle's object name. Both paths build the same text: first place
 * always reads winningCoins[0] and last place winningCoins[4], and tables for fewer players skip
 * the middle slots.
 */
using UnityEngine;
using System.Collections;

public class InfoTxtHandler : MonoBehaviour {
	public UILabel rewardCoin,costMatch;
	private string rewardTxt;
	public UIToggle[] tog;
	// Use this for initialization
	IEnumerator Start () {
		// Waits 0.01 seconds before reading the toggles, so their states are read after the first
		// frame rather than during it.
		yield return new WaitForSeconds(0.01f);
		// Position in tog maps to player count: 0 is two players, 1 three, 2 four, and any later
		// index five. Every toggle is checked, so if more than one is on, the highest-indexed one
		// sets the text.
		for(int i=0;i<tog.Length;i++)
		{
			if(tog[i].value)
			{
				if(i==0)//2p
					rewardTxt="2 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[4];
				else if(i==1)//3p
					rewardTxt="3 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[3]
						+"\n"+"3rd place = "+Multiplayer.winningCoins[4];
				else if(i==2)//4p
					rewardTxt="4 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[2]
						+"\n"+"3rd place = "+Multiplayer.winningCoins[3]+"\n"+"4th place = "+Multiplayer.winningCoins[4];
				else
					rewardTxt="5 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[1]
						+"\n"+"3rd place = "+Multiplayer.winningCoins[2]+"\n"+"4th place = "+Multiplayer.winningCoins[3]+"\n"+"5th place = "+Multiplayer.winningCoins[4];
			}
		}
		rewardCoin.text=rewardTxt;
		costMatch.text="Entry fee for each match is "+Multiplayer.entryCoins+" coins.";
		print ("Set");
	}
	public void OnTabClick()
	{
		// Any toggle whose name is not 2p, 3p or 4p gets the five-player table.
		if(UIToggle.current.name=="2p")
			rewardTxt="2 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[4];
		else if(UIToggle.current.name=="3p")
			rewardTxt="3 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[3]
				+"\n"+"3rd place = "+Multiplayer.winningCoins[4];
		else if(UIToggle.current.name=="4p")
			rewardTxt="4 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[2]
						+"\n"+"3rd place = "+Multiplayer.winningCoins[3]+"\n"+"4th place = "+Multiplayer.winningCoins[4];
		else
			rewardTxt="5 Player Multiplayer Rewards"+"\n"+"1st place = "+Multiplayer.winningCoins[0]+"\n"+"2nd place = "+Multiplayer.winningCoins[1]
						+"\n"+"3rd place = "+Multiplayer.winningCoins[2]+"\n"+"4th place = "+Multiplayer.winningCoins[3]+"\n"+"5th place = "+Multiplayer.winningCoins[4];
		rewardCoin.text=rewardTxt;
		costMatch.text="Entry fee for each match is "+Multiplayer.entryCoins+" coins.";

	}
	
	
}
