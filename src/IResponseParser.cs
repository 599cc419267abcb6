/*
 * Declares a callback that handles a response string for a native ad.
 */
using VMaxAdiOS;

public interface IResponseParser
{
	void OnResponseParse(VMaxPlugin adref, VmaxNativeAd nativeAd, string response);
}
