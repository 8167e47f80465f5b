/*
 * Bundles a sent package with its request status and WWW instance.
 */
using UnityEngine;

public class WS_RequestResult {

	public WS_BasePackage Package;
	public WS_RequestStatus Status;
	public WWW www;
}
