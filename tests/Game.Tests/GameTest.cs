using System;
using System.IO;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using Xunit;

// The engine is one world: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test: its own data folder and a fixed seed, the game started through the example's host.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test object gets its own data folder, so a save written by one test is never read by
	/// another. Dispose deletes the folder.
	/// </summary>
	protected readonly string Dir = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	protected void Start (int seed = 1) { Game.Start (Dir, seed); }

	protected static PlayerDataManagerScript PData => PlayerDataManagerScript.Instance;

	protected static RunGameManager Rgm => RunGameManager.Instance;

	protected static TekiScript[] Teki => UnityEngine.Object.FindObjectsOfType<TekiScript> ();

	// 走っている間に出てきた敵をその場で倒す
	protected static void Shoot () { if (Rgm?.Status == EN_GAME_STATUS.RUN) foreach (TekiScript t in Teki) t.AtariTama (1e9); }

	protected static T Find<T> (string path) => GameObject.Find (path).GetComponent<T> ();

	// 標準出力に出たもの (URL、シェア、ランキング)
	protected static string Printed (Action a)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter ();
		Console.SetOut (w);
		// Console.Out is restored even when the action throws, so output after a failed tap still
		// reaches the real console.
		try { a (); } finally { Console.SetOut (o); }
		return w.ToString ();
	}

	public virtual void Dispose ()
	{
		// An exception logged by the engine anywhere in the test fails it here, before the folder
		// is removed.
		Assert.Empty (EngineHost.Exceptions);
		if (Directory.Exists (Dir)) Directory.Delete (Dir, true);
	}
}
