/*
 * Base for server request packages: each records its id and creation timestamp, defaults to
 * timeout 10 and required authentication, sends itself through ST_WebServer, and gets its payload
 * from GenerateData.
 */
using System.Collections.Generic;


public abstract class WS_BasePackage {
	private string _Id;


	private int _TimeStamp;


	public WS_BasePackage(string id) {
		_Id = id;
		_TimeStamp = ST_WebServer.CurrentTimeStamp;
	}





	public string Id {
		get {
		   return _Id;
		}
	}

	public int TimeStamp {
		get {
			return _TimeStamp;
		}
	}





	public virtual int Timeout {
		get {
			return 10;
		}
	}


	public virtual bool AuthenticationRequired {
		get {
			return true;
		}
	}


	public virtual void Send() {
		Singletone<ST_WebServer>.Instance.Send(this);
	}
	



	public abstract Dictionary<string, object> GenerateData();

}
