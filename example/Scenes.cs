/*
 * Builds each scene's objects in code when Engine.Load calls Lay with the scene's name, since
 * Host.Start sets Lay as Engine.LayScene. Make creates a named object under an optional parent,
 * active or not; Add makes such an object and adds one component; Window adds a window script plus
 * an inactive child root for its content. Fields are wired by direct assignment, so anything a
 * script reads in Awake or Start must be set here before the next Engine.Frame.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes as the editor holds them, laid out in code. Each window's script sits on an object
/// that stays active; its root starts hidden, and Show turns it on and off.
/// </summary>
public static class Scenes {

	/// <summary>
	/// A name that matches no case lays out nothing, which leaves an empty scene, because
	/// Engine.Load has already ended the previous objects.
	/// </summary>
	public static void Lay(string scene) {
		switch (scene) {
		case "Menu":
			Make("WindowManager").AddComponent<WindowManager>().startWindow = WindowName.MainMenu;
			MainmenuWindow menu = Window<MainmenuWindow>("MainMenu");
			// These are children of the hidden root, and Host.Screen lists only objects active in
			// the hierarchy, so they appear only once the window turns its root on.
			menu.playButton = Add<UIButton>("Play", menu.root);
			menu.loading = Add<UI2DSprite>("Loading", menu.root);
			break;
		case "Demo":
			Make("Demo").AddComponent<Demo>();
			break;
		case "GuitarUnity":
			LayGuitarUnity();
			break;
		}
	}

	static void LayGuitarUnity() {
		Make("WindowManager").AddComponent<WindowManager>().startWindow = WindowName.SelectSong;
		// Templates for Instantiate: under an inactive object, so they never run.
		GameObject prefabs = Make("Prefabs", null, false);

		GameManager game = Make("GameManager").AddComponent<GameManager>();
		// GuitarGameplay, SongPlayer and the AudioSource share the GameManager's object.
		// SongPlayer plays through this AudioSource and advances its clock only while it has a
		// clip.
		GuitarGameplay gameplay = game.guitarGameplay = game.gameObject.AddComponent<GuitarGameplay>();
		game.player = game.gameObject.AddComponent<SongPlayer>();
		game.player.audioSource = game.gameObject.AddComponent<AudioSource>();
		// Only name and tempo are set here. StartPlaying(int) clears a song's Notes and hands the
		// song to MusicAnalyzer before play.
		gameplay.Playlist = new SongData[] {
			new SongData { Name = "Blue Highway", BeatsPerMinute = 90 },
			new SongData { Name = "Campfire", BeatsPerMinute = 75 },
			new SongData { Name = "Steel Rain", BeatsPerMinute = 120 },
		};
		// Judge clones this template and writes the judgement into the clone's UILabel, so the
		// label must sit on the same object.
		TextEffect effect = Add<TextEffect>("TextEffect", prefabs);
		effect.gameObject.AddComponent<UILabel>();
		gameplay.textEffect = effect.gameObject;
		// The phone's Java side sends its messages to this object by name.
		Make("GetMusic").AddComponent<GetMusic>();

		SelectSongWindow select = Window<SelectSongWindow>("SelectSong");
		select.yourSong = Add<UIButton>("YourSong", select.root);
		select.guitarSong = Add<UIButton>("GuitarSongs", select.root);

		select.listGuitarSongObj = Make("GuitarList", select.root);
		select.listGuitarSong_sub = Make("GuitarListButtons", select.root);
		select.gridListGuitar = Add<UIGrid>("GuitarGrid", select.listGuitarSongObj);
		select.backGuitarListButton = Add<UIButton>("GuitarBack", select.listGuitarSong_sub);
		// Play and download start inactive, so they are missing from the screen's button list
		// until something turns them on.
		select.playGuitarSongButton = Add<UIButton>("PlayGuitarSong", select.listGuitarSong_sub, false);
		select.downloadGuitarSongButton = Add<UIButton>("Download", select.listGuitarSong_sub, false);
		SongItem songItem = Add<SongItem>("SongItem", prefabs);
		songItem.nameSong = Add<UILabel>("SongName", songItem.gameObject);
		songItem.toggleButton = songItem.gameObject.AddComponent<UIToggle>();
		// UIToggle raises onChange only when its value actually changes, so a toggle command on an
		// item that is already on does not call ToggleClick again.
		songItem.toggleButton.onChange += songItem.ToggleClick;
		songItem.gameObject.AddComponent<UIPanel>();
		// Setting SONG_SERVER points song items at another server; when it is unset, the item's
		// own default stays.
		songItem.songServer = Environment.GetEnvironmentVariable("SONG_SERVER") ?? songItem.songServer;
		select.songItem = songItem.gameObject;

		select.listLocalSong = Make("LocalList", select.root);
		select.listLocalSong_sub = Make("LocalListButtons", select.root);
		select.gridListLocal = Add<UIGrid>("LocalGrid", select.listLocalSong);
		select.backYourSong = Add<UIButton>("LocalBack", select.listLocalSong_sub);
		select.playYourSong = Add<UIButton>("PlayYourSong", select.listLocalSong_sub, false);
		select.refreshButton = Add<UIButton>("Refresh", select.listLocalSong_sub);
		ItemFolder folder = Add<ItemFolder>("Folder", select.listLocalSong);
		folder.button = folder.gameObject.AddComponent<UIButton>();
		folder.drag = folder.gameObject.AddComponent<UIDragCamera>();
		folder.labelName = Add<UILabel>("FolderName", folder.gameObject);
		folder.Name = "Top folder";
		folder.parentIndex = 1;
		ItemInFolder item = Add<ItemInFolder>("ItemInFolder", prefabs);
		item.labelName = Add<UILabel>("ItemName", item.gameObject);
		item.toggleButton = item.gameObject.AddComponent<UIToggle>();
		item.toggleButton.onChange += item.ToggleClick;
		item.gameObject.AddComponent<UIPanel>();
		select.itemLocalSong = item.gameObject;

		ModeSelect mode = Window<ModeSelect>("Mode");
		mode.easyButton = Add<UIButton>("Easy", mode.root);
		mode.normalButton = Add<UIButton>("Normal", mode.root);
		mode.hardButton = Add<UIButton>("Hard", mode.root);
		mode.backButton = Add<UIButton>("ModeBack", mode.root);
		// This is the Mode window's script object, which stays active, not its hidden root.
		select.modeObj = mode.gameObject;

		InGameWindow inGame = Window<InGameWindow>("InGame");
		inGame.coolDown = Add<UILabel>("CoolDown", inGame.root);
		inGame.mutiplier = Add<UILabel>("Multiplier", inGame.root);
		inGame.score = Add<UILabel>("Score", inGame.root);
		inGame.pauseButton = Add<UIButton>("Pause", inGame.root);
		// The view is under the InGame root, so the beat detector gets Update calls only while
		// that root is on, though GuitarGameplay writes its Elapsed every playing frame.
		GameObject view = Make("AnalysisView", inGame.root);
		view.AddComponent<SpriteRenderer>();
		BeatDetector detector = view.AddComponent<BeatDetector>();
		detector.AudioVisual = view.AddComponent<AudioVisual>();
		gameplay.beatDetector = detector;

		PauseWindow pause = Window<PauseWindow>("PauseWindow");
		pause.resumeButton = Add<UIButton>("Resume", pause.root);
		pause.menuButton = Add<UIButton>("PauseMenu", pause.root);

		FinishWindow finish = Window<FinishWindow>("Finish");
		finish.nameSong = Add<UILabel>("FinishSong", finish.root);
		finish.score = Add<UILabel>("FinishScore", finish.root);
		finish.bestScore = Add<UILabel>("BestScore", finish.root);
		finish.numPefect = Add<UILabel>("Perfects", finish.root);
		finish.numGreat = Add<UILabel>("Greats", finish.root);
		finish.numGood = Add<UILabel>("Goods", finish.root);
		finish.numBad = Add<UILabel>("Bads", finish.root);
		finish.numMiss = Add<UILabel>("Misses", finish.root);
		finish.menuButton = Add<UIButton>("FinishMenu", finish.root);

		NoticeWindow notice = Window<NoticeWindow>("Notice");
		notice.title = Add<UILabel>("NoticeTitle", notice.root);
		notice.OkButton = Add<UIButton>("OK", notice.root);
	}

	/// <summary>
	/// An object under an inactive parent stays out of the frame even when it is active itself,
	/// since the engine runs only objects active in the hierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The window script's object stays active and gets an inactive child named after it plus Root,
	/// so Window&lt;NoticeWindow&gt;("Notice") gives Notice and NoticeRoot.
	/// </summary>
	static T Window<T>(string name) where T : BaseWindow, new() {
		T window = Make(name).AddComponent<T>();
		window.root = Make(name + "Root", window.gameObject, false);
		return window;
	}
}
