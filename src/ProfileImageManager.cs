/// <summary>
/// Profile pictures: type 0 is the avatar picture and 1 the background. A picture the player picks
/// (ScreenshotManager) is uploaded as PNG. Pictures the server sends are kept in GameData's
/// profile-image files, where the profile screen reads them; the player's own avatar picture is
/// also decoded into myProfileImage, on the next update rather than inside the message handler.
/// </summary>
public class ProfileImageManager
{
	public static Image myProfileImage;
	private static byte[] myProfileData;

	public static void uploadProfileImage(Image img)
	{
		if (img == null || img.texture == null)
		{
			return;
		}
		GlobalService.gI().uploadAvatarProfile(img.texture.EncodeToPNG());
	}

	/// <summary>
	/// idImg is the picture's version on the server. Empty data means no picture.
	/// </summary>
	public static void onProfileImage(int IDuser, sbyte type, short idImg, byte[] data)
	{
		Out.Log("onProfileImage " + IDuser + " " + type + " " + idImg);
		if (data == null || data.Length == 0)
		{
			return;
		}
		Canvas.gamedata.saveProfileImageData(IDuser, type, data);
		if (type == 0 && Canvas.avatar != null && IDuser == Canvas.avatar.ID)
		{
			myProfileData = data;
		}
	}

	public static void update()
	{
		if (myProfileData == null)
		{
			return;
		}
		myProfileImage = Image.createImage(myProfileData);
		myProfileData = null;
	}

	public static void clearData()
	{
		myProfileImage = null;
		myProfileData = null;
	}
}
