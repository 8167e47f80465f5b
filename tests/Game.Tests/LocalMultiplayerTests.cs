using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LocalMultiplayerTests : GameTest
	{
		/// The other device of the room: its WiFi transport, placed beside this device's one (the loopback).
		static BRALEFEN_WiFi OtherDevice()
		{
			return EngineHost.Place("OtherDevice", typeof(BRALEFEN_WiFi)).GetComponent<BRALEFEN_WiFi>();
		}

		static BRALEFEN_NetworkManager HostRoom()
		{
			BRALEFEN_NetworkManager manager = BRALEFEN_NetworkManager.instance;
			// Sets the host's name and one byte of player info, then creates a WiFi room for two
			// players with room info {1, 2}.
			manager.SetPlayerInfo("Host", new byte[] { 7 });
			manager.CreateRoom(BRALEFEN_ConnectionType.WiFi, 2, new byte[] { 1, 2 });
			return manager;
		}

		[Fact]
		public void NestedPackagesReadBackWhatWasWritten()
		{
			// The Tests component writes and reads nested packages and logs each read; one frame
			// runs it.
			EngineHost.Place<global::Tests>();
			EngineHost.Frame();
			Assert.Empty(EngineHost.Exceptions);
			Assert.Contains("1 / hello1", EngineHost.Log);
			Assert.Contains("11 / hello2", EngineHost.Log);
			Assert.Contains("111 / hello3 hello3", EngineHost.Log);
		}

		[Fact]
		public void CreatedRoomTakesAJoiningPlayerAndStartsWhenFull()
		{
			BRALEFEN_NetworkManager manager = HostRoom();
			Assert.Equal(BRALEFEN_RoomState.CREATED, manager.CurrentRoom.State);
			Assert.True(manager.CurrentPlayer.IsServer);
			Assert.Equal("Host", manager.CurrentPlayer.name);
			List<BRALEFEN_PlayerTemplate> joined = new List<BRALEFEN_PlayerTemplate>();
			bool started = false;
			manager.BRALEFEN_RoomConnectedAction += p => joined.Add(p);
			manager.BRALEFEN_GameStartedAction += () => started = true;

			BRALEFEN_WiFi other = OtherDevice();
			// The guest announces itself with a PlayerConnected package. With two players the room
			// is full, so the game starts.
			other.NI_SendDataToServer(new BRALEFEN_PlayerConnectedPackage(new BRALEFEN_PlayerTemplate("10.0.0.2", "Guest", new byte[] { 3 })).GetBytes(), BRALEFEN_DataType.Reliable);

			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal("Guest", Assert.Single(joined).name);
			Assert.Equal(new[] { "Host", "Guest" }, manager.CurrentRoom.Players.Select(p => p.name));
			Assert.Equal(new byte[] { 1, 2 }, manager.CurrentRoom.info);
			Assert.Equal(BRALEFEN_RoomState.GAME_STARTED, manager.CurrentRoom.State);
			Assert.True(started);
		}

		[Fact]
		public void GameDataReachesTheOtherSideAndServicePackagesDoNot()
		{
			BRALEFEN_NetworkManager manager = HostRoom();
			BRALEFEN_WiFi other = OtherDevice();
			List<BRALEFEN_NetworkPackage> hostGot = new List<BRALEFEN_NetworkPackage>();
			List<byte[]> otherGot = new List<byte[]>();
			manager.BRALEFEN_DataReceivedAction += p => hostGot.Add(p);
			other.NI_OnDataReceived += b => otherGot.Add(b);

			BRALEFEN_NetworkPackage move = new BRALEFEN_NetworkPackage(5);
			move.WriteValue(12.5f);
			other.NI_SendDataToServer(move.GetBytes(), BRALEFEN_DataType.Unreliable);
			// Package 9500 must not reach the host's data handler; only package 5 does.
			other.NI_SendDataToServer(new BRALEFEN_NetworkPackage(9500).GetBytes(), BRALEFEN_DataType.Reliable);
			BRALEFEN_NetworkPackage answer = new BRALEFEN_NetworkPackage(6);
			answer.WriteValue("ok");
			// SendDataToAll from the host reaches the other device as raw bytes, which the test
			// parses back into a package.
			manager.SendDataToAll(answer, BRALEFEN_DataType.Reliable);

			BRALEFEN_NetworkPackage got = Assert.Single(hostGot);
			Assert.Equal(5, got.Id);
			Assert.Equal(12.5f, got.ReadValue<float>());
			BRALEFEN_NetworkPackage back = new BRALEFEN_NetworkPackage(Assert.Single(otherGot));
			Assert.Equal(6, back.Id);
			Assert.Equal("ok", back.ReadValue<string>());
		}

		[Fact]
		public void DisconnectingResetsTheRoom()
		{
			BRALEFEN_NetworkManager manager = HostRoom();
			bool disconnected = false;
			manager.BRALEFEN_DisconnectedAction += () => disconnected = true;
			manager.Disconnect();
			Assert.Empty(EngineHost.Exceptions);
			Assert.True(disconnected);
			Assert.Equal(BRALEFEN_RoomState.EMPTY, manager.CurrentRoom.State);
			Assert.Empty(manager.CurrentRoom.Players);
			// After Disconnect the room is empty and Unity's Network reports no connection.
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		}
	

		[Fact]
		public void SearchingAgainAfterStoppingHandlesEachPackageOnce()
		{
			BRALEFEN_NetworkManager manager = BRALEFEN_NetworkManager.instance;
			// Searching, stopping and searching again must not double the handling: the package
			// sent afterwards arrives exactly once.
			manager.JoinRoom(BRALEFEN_ConnectionType.WiFi);
			manager.StopRoomSearch();
			manager.JoinRoom(BRALEFEN_ConnectionType.WiFi);
			List<BRALEFEN_NetworkPackage> got = new List<BRALEFEN_NetworkPackage>();
			manager.BRALEFEN_DataReceivedAction += p => got.Add(p);

			OtherDevice().NI_SendDataToAll(new BRALEFEN_NetworkPackage(5).GetBytes(), BRALEFEN_DataType.Reliable);

			Assert.Equal(5, Assert.Single(got).Id);
		}

		[Fact]
		public void BluetoothRoomTakesAJoiningPhoneAndDataGoesBothWays()
		{
			BRALEFEN_NetworkManager manager = BRALEFEN_NetworkManager.instance;
			manager.SetPlayerInfo("Host");
			manager.CreateRoom(BRALEFEN_ConnectionType.Bluetooth, 2);
			List<BRALEFEN_NetworkPackage> hostGot = new List<BRALEFEN_NetworkPackage>();
			manager.BRALEFEN_DataReceivedAction += p => hostGot.Add(p);

			// A guest phone in range that is not hosting. Join connects it, and Send delivers its
			// raw bytes to this host.
			BluetoothPeer guest = BluetoothPeer.InRange("Guest", "AA:BB:CC:DD:EE:FF", false);
			guest.Join();
			guest.Send(new BRALEFEN_PlayerConnectedPackage(new BRALEFEN_PlayerTemplate(guest.address, "Guest", new byte[0])).GetBytes());
			BRALEFEN_NetworkPackage move = new BRALEFEN_NetworkPackage(5);
			move.WriteValue(12.5f);
			guest.Send(move.GetBytes());
			BRALEFEN_NetworkPackage answer = new BRALEFEN_NetworkPackage(6);
			answer.WriteValue("ok");
			manager.SendDataToAll(answer, BRALEFEN_DataType.Reliable);

			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal(new[] { "Host", "Guest" }, manager.CurrentRoom.Players.Select(p => p.name));
			Assert.Equal(BRALEFEN_RoomState.GAME_STARTED, manager.CurrentRoom.State);
			Assert.Equal(12.5f, Assert.Single(hostGot).ReadValue<float>());
			// The guest receives a ROOM_UPDATE first, then the host's package 6.
			Assert.Equal(new[] { BRALEFEN_ServiceIds.ROOM_UPDATE, 6 }, guest.Received.Select(b => new BRALEFEN_NetworkPackage(b).Id));
		}

		[Fact]
		public void JoiningABluetoothRoomAnnouncesThisPhoneToTheHostAndDisconnectingLeavesIt()
		{
			// A hosting phone in range, so JoinRoom over Bluetooth connects to it.
			BluetoothPeer host = BluetoothPeer.InRange("Host", "AA:BB:CC:DD:EE:FF", true);
			BRALEFEN_NetworkManager manager = BRALEFEN_NetworkManager.instance;
			manager.SetPlayerInfo("Guest");
			manager.JoinRoom(BRALEFEN_ConnectionType.Bluetooth);

			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal(BluetoothPeer.OwnAddress, manager.PlayerId);
			BRALEFEN_NetworkPackage hello = new BRALEFEN_NetworkPackage(Assert.Single(host.Received));
			Assert.Equal(BRALEFEN_ServiceIds.PLAYER_CONNECTED, hello.Id);
			// The announcement carries this phone's address first, then its name.
			Assert.Equal(BluetoothPeer.OwnAddress, hello.ReadValue<string>());
			Assert.Equal("Guest", hello.ReadValue<string>());

			bool disconnected = false;
			manager.BRALEFEN_DisconnectedAction += () => disconnected = true;
			manager.Disconnect();
			Assert.Empty(EngineHost.Exceptions);
			Assert.True(disconnected);
			// Disconnecting also drops the link on the host's side.
			Assert.False(host.connected);
		}
	}
}
