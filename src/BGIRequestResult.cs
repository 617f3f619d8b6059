using UnityEngine;

/// <summary>Receives the result of a BGHttpRequest, with the tag the request was made with.</summary>
public interface BGIRequestResult
{
	void requestSuccessed(string responeStr, int requestTag);
	void requestFail(int requestTag);
	void requestSuccessedTexture(Texture texure, int requestTag);
}
