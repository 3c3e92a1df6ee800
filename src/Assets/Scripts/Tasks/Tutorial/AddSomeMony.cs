/*
 * A tutorial step that gives money only to an empty purse; otherwise it completes at once.
 */
using UnityEngine;

public class AddSomeMony : WaitSomeTime{
	public int someMony = 300;
	

	public override void Register () {
		base.Register ();
		if(Burse.current.ShowMoney () == 0) Burse.current.AddSomeMoney (someMony);
		else taskCompleted(this);

	}
}
