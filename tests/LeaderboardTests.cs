/*
 * Signs in on the leaderboard screen (level 8) against a local GameCenterServer. Each test's
 * constructor starts that server on a free port and routes web requests to it through the
 * http_proxy variable. The server knows one account and records every line it serves, and the
 * tests look for those lines. Dispose clears the proxy and stops the listener. SignIn types a
 * username and password on the screen keyboard and presses login.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class LeaderboardTests : IDisposable
{
	readonly List<string> served = new List<string>();
	readonly GameCenterServer server;

	public LeaderboardTests()
	{
		// Port 0 lets the system pick a free port. The served list is locked because the server
		// thread writes to it while the test reads it.
		server = new GameCenterServer(0, new[] { "alice:secret" }, line => { lock (served) served.Add(line); });
		new Thread(server.Serve) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
		server.Listener.Stop();
	}

	static void SignIn(string password)
	{
		// Slot 0 gets a Lightning high score of 1234, so a successful sign-in has a score to post.
		Game.Start(8, () => { Game.Profile(); PlayerPrefs.SetInt("LightningModeHighScore0", 1234); });
		Engine.Run(0.1f);
		Pointer.Tap("usernameTextButton");
		TouchScreenKeyboard.Current.text = "alice";
		Engine.Run(0.1f);
		TouchScreenKeyboard.Current.active = false;
		Pointer.Tap("passwordTextButton");
		TouchScreenKeyboard.Current.text = password;
		Engine.Run(0.1f);
		TouchScreenKeyboard.Current.active = false;
		// Tapping the password field a second time checks that the keyboard reopens with the typed
		// password rather than its masked form.
		Pointer.Tap("passwordTextButton");
		Assert.Equal(password, TouchScreenKeyboard.Current.text);
		Engine.Run(0.1f);
		TouchScreenKeyboard.Current.active = false;
		Pointer.Tap("loginButton");
		Engine.Run(0.1f);
	}

	[Fact]
	public void SignsInAndPostsTheLightningHighScore()
	{
		SignIn("secret");
		lock (served) Assert.Contains("score user=1 score=1234 game=<GAME_ID>", served);
		Assert.True(Game.Printed("OpenURL http://portal.example/Account/Login"));
		Assert.True(Game.Printed("LoadLevel 1"));
		Assert.Equal("1", PlayerPrefs.GetString("user_id0"));
		Assert.Equal("secret", PlayerPrefs.GetString("password0"));
	}

	[Fact]
	public void AStoredSignInShowsThePasswordMasked()
	{
		// These stored credentials hold a wrong password. On load, the screen must mask the five
		// letters, show the refusal, and leave the username button with a single handler.
		Game.Start(8, () => { Game.Profile(); PlayerPrefs.SetString("username0", "alice"); PlayerPrefs.SetString("password0", "wrong"); });
		Engine.Run(0.1f);
		Assert.Equal("*****", Game.Find<TextMesh>("passTextMesh").text);
		Assert.Equal("The username or password is incorrect.", Game.Find<TextMesh>("logTextMesh").text);
		Assert.Equal(1, Game.Handlers("usernameTextButton"));
	}

	[Fact]
	public void SignInGivesUpOnAServerThatNeverAnswers()
	{
		// This listener is started but never accepts or answers. Used as the proxy, it leaves the
		// sign-in request unanswered until the screen gives up with the connection message.
		var silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		SignIn("secret");
		silent.Stop();
		Assert.Equal("Check your Internet connection and try again.", Game.Find<TextMesh>("logTextMesh").text);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		SignIn("wrong");
		Assert.Equal("The username or password is incorrect.", Game.Find<TextMesh>("logTextMesh").text);
		Assert.Equal("*****", Game.Find<TextMesh>("passTextMesh").text);
		Assert.False(PlayerPrefs.HasKey("user_id0"));
	}
}
