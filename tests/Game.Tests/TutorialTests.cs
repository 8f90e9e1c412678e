using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tutorial's step rules: a step moves on only at the hook that expects it; ExitTutorialStep ends it and the server is told.
public class TutorialTests
{
	// only what the tutorial reads: the net manager, the language, its own object; the data it sends set by hand
	static ScTutorial Setup()
	{
		Engine.Reset();
		GameObject data = new GameObject("Data");
		data.SetActive(false);
		ScUserData.gUserData = data.AddComponent<ScUserData>();
		ScGData.gData = data.AddComponent<ScGData>();
		ScGData.gData.strUserSeq = "1000000001";
		ScGData.gData.strUserID = "tester";
		ScClientSaveData.gSaveData = data.AddComponent<ScClientSaveData>();
		ScClientSaveData.gSaveData.nClientSaveData = new int[3, 30];
		ScClientSaveData.gSaveData.nClientSaveData[2, 13] = 1;

		GameObject gdata = new GameObject("GData");
		gdata.AddComponent<ScNetMgr>();
		gdata.AddComponent<ScLoadLanguage>();
		ScTutorial tutorial = gdata.AddComponent<ScTutorial>();
		ScNetMgr.guNetMgr.SetIsServerComplete(true);
		return tutorial;
	}

	static T NetField<T>(string name)
	{
		return (T)typeof(ScNetMgr).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScNetMgr.guNetMgr);
	}

	static IEnumerator Then(IEnumerator routine, System.Action done)
	{
		yield return routine;
		done();
	}

	[Fact]
	public void StepAdvancesOnlyOnItsHook()
	{
		ScTutorial tutorial = Setup();
		ScUserData.gUserData.nTutorial = 2;
		tutorial.SetTutorialID(2);
		tutorial.SetIsProcTutorial(true);
		tutorial.ProcTutorialMenu();
		Assert.Equal(0, tutorial.GetTutorialStep());

		// a talk step: a hook does not move it, its Next button does
		tutorial.NextTutorialStep();
		Assert.Equal(0, tutorial.GetTutorialStep());
		Assert.Equal("", Engine.Command("click GData/Tutorial UI/btn_Next"));
		Assert.Equal(3, tutorial.GetTutorialStep());

		// step 3 waits for the town's Units button: no Next button, and a shop answer meant for step 47 does nothing
		tutorial.ProcTutorialMenu();
		Assert.Null(GameObject.Find("GData/Tutorial UI/btn_Next"));
		bool done = false;
		tutorial.StartCoroutine(Then(tutorial.WaitNextTutorialStep(0, 47), () => done = true));
		Assert.True(Engine.RunUntil(() => done, 5f));
		Assert.Equal(3, tutorial.GetTutorialStep());

		// the Units button's hook (ScTown) moves it on
		tutorial.NextTutorialStep();
		Assert.Equal(4, tutorial.GetTutorialStep());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExitEndsTheTutorialAndTellsTheServer()
	{
		ScTutorial tutorial = Setup();
		ScUserData.gUserData.nTutorial = 0;
		tutorial.SetTutorialID(0);
		tutorial.SetIsProcTutorial(true);

		// the battle-start button (ScBattleSelect) at the end of the first tutorial
		ScUserData.gUserData.nTutorial = 1;
		tutorial.ExitTutorialStep();
		Assert.Equal(-1, tutorial.GetTutorialStep());
		tutorial.NextTutorialStep();
		Assert.Equal(-1, tutorial.GetTutorialStep());
		Assert.Equal(3200, NetField<int>("_nNetCallNum"));
		Assert.Equal("1=0=0=0=1000000001=tester=1=", NetField<string>("_strEncData"));

		// the whole tutorial done: call 3210
		ScNetMgr.guNetMgr.StopAllCoroutines();
		ScNetMgr.guNetMgr.SetIsServerComplete(true);
		ScUserData.gUserData.nTutorial = 3;
		tutorial.ExitTutorialStep();
		Assert.Equal(3210, NetField<int>("_nNetCallNum"));
		Assert.Equal("1=0=0=0=1000000001=tester=3=", NetField<string>("_strEncData"));
		ScNetMgr.guNetMgr.StopAllCoroutines();
		Assert.Empty(Engine.Errors);
	}
}
