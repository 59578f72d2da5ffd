/*
 * Each test builds its objects by hand on the fresh engine: Listen adds a Listener registered for
 * "clickEvent", and ButtonObject adds a named parent whose "Button" child carries a collider and a
 * Button posting that notification. The tests then post directly or tap through Program.Tap and
 * read what the Listener recorded, or drive GameEngine's save files and a Leaderboards object with
 * no scene at all.
 */
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own framework rules that every scene rests on: notifications, the button gate,
/// save files and leaderboards.
/// </summary>
public class FrameworkRulesTests : EngineTest
{
	public class Listener : MonoBehaviour
	{
		public readonly List<string> Got = new List<string>();

		/// <summary>
		/// Kept private: the first test expects NotificationCentre to reach it by the name given to
		/// AddObserver.
		/// </summary>
		void clickEvent(ButtonEventArgs arg)
		{
			// Records the name of the Container's parent, so for ButtonObject's "Button" child it
			// is the name the test chose, such as "PlayGame".
			Got.Add(arg.Container.transform.parent.gameObject.name);
		}
	}

	static Listener Listen(string name)
	{
		Listener listener = new GameObject(name).AddComponent<Listener>();
		NotificationCentre.AddObserver(listener, "clickEvent");
		return listener;
	}

	static GameObject ButtonObject(string name, Camera camera)
	{
		GameObject parent = new GameObject(name);
		GameObject child = new GameObject("Button");
		child.transform.parent = parent.transform;
		child.AddComponent<BoxCollider>();
		Button button = child.AddComponent<Button>();
		button.EventName = "clickEvent";
		button.Cam = camera;
		return child;
	}

	[Fact]
	public void NotificationsReachPrivateHandlersAndSkipDestroyedObservers()
	{
		Listener live = Listen("Live");
		Listener gone = Listen("Gone");
		NotificationCentre.AddObserver(live, "zoneHScoreClickEvent");
		Object.Destroy(gone.gameObject);
		// A frame runs so the Destroy is done before anything is posted.
		EngineHost.Step();

		GameObject button = ButtonObject("PlayGame", null);
		NotificationCentre.PostNotification(new Notification(null, "clickEvent", new ButtonEventArgs { Container = button }));
		// Live observes this name but Listener has no such handler, so the post must go through
		// without adding to Got.
		NotificationCentre.PostNotification(null, "zoneHScoreClickEvent");

		Assert.Equal(new[] { "PlayGame" }, live.Got);
		Assert.Empty(gone.Got);
	}

	[Fact]
	public void AButtonPostsOnlyOnTheCurrentLayerWhenEnabled()
	{
		Camera camera = new GameObject("UICamera").AddComponent<Camera>();
		camera.orthographic = true;
		camera.transform.position = new Vector3(0, 0, -10);
		Button button = ButtonObject("PlayGame", camera).GetComponent<Button>();
		Listener listener = Listen("Listener");
		EngineHost.Step();

		GameEngine.CurrentLayer = "Pause";
		// Tap reaches the button, but on the "Pause" layer nothing is posted, as the empty list
		// below shows.
		Assert.True(Program.Tap("PlayGame"));
		GameEngine.CurrentLayer = "Base";
		button.IsDisabled = true;
		Program.Tap("PlayGame");
		Assert.Empty(listener.Got);

		button.IsDisabled = false;
		Program.Tap("PlayGame");
		Assert.Equal(new[] { "PlayGame" }, listener.Got);
	}

	[Fact]
	public void SaveFilesRoundTripAndAMissingOneLoadsNothing()
	{
		string data = "unchanged";
		Assert.False(GameEngine.LoadPlayerData("Nothing", ref data));
		Assert.Equal("unchanged", data);

		var saved = new PlayerPrefeb { TotalCoins = 75 };
		Assert.True(GameEngine.SavePlayerData("Progress", GameEngine.Serialize(typeof(PlayerPrefeb), saved, SerializationType.XML)));
		Assert.True(GameEngine.LoadPlayerData("Progress", ref data));
		Assert.Equal(75, ((PlayerPrefeb)GameEngine.Deserialize(typeof(PlayerPrefeb), data, SerializationType.XML)).TotalCoins);
		// Text that is not XML deserializes to null rather than throwing.
		Assert.Null(GameEngine.Deserialize(typeof(PlayerPrefeb), "not a document", SerializationType.XML));
	}

	[Fact]
	public void LeaderboardScoresComeBackBestFirst()
	{
		var boards = new Leaderboards();
		boards.Add(new List<IxlaVel.Gaming.Engine.Config.Leaderboard>
		{
			new IxlaVel.Gaming.Engine.Config.Leaderboard { RefName = "Zone1", LeaderboardType = "Score", ShortMethod = "Descending", MaxScores = 2 },
		});
		boards.Items[0].Scores.AddRange(new[]
		{
			new IxlaVel.Gaming.Engine.Leaderboard.Score { Name = "Ann", Value = 40 },
			new IxlaVel.Gaming.Engine.Leaderboard.Score { Name = "Bob", Value = 90 },
			new IxlaVel.Gaming.Engine.Leaderboard.Score { Name = "Cy", Value = 70 },
		});

		string[] result;
		boards.GetScores("Zone1", out result);
		// Descending with MaxScores 2 keeps Bob 90 and Cy 70 and drops Ann 40, and rows are joined
		// by newlines with none at the end.
		Assert.Equal(new[] { "Bob\nCy", "90\n70" }, result);
		boards.GetScores("Unknown", out result);
		Assert.Equal(new[] { "", "" }, result);
	}
}
