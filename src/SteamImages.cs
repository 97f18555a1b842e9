using UnityEngine;

using Steamworks;

public static class SteamImages
{

    public static Texture2D GetSteamFriendImage(string fName, CSteamID friend)
    {
        //The avatar is an index into the img* database used by steam to refer to images.
        int imageIndex = SteamFriends.GetSmallFriendAvatar(friend);

        return GetSteamImageAsTexture2D(imageIndex);
    }

    public static Texture2D GetSteamImageAsTexture2D(int image)
    {
        Texture2D ret = null;
        uint ImageWidth;
        uint ImageHeight;
        bool success = SteamUtils.GetImageSize(image, out ImageWidth, out ImageHeight);

        if (success)
        {
            // Four bytes per pixel for RGBA; e.g. a 32x32 avatar needs 4096 bytes.
            byte[] Image = new byte[ImageWidth * ImageHeight * 4];

            success = SteamUtils.GetImageRGBA(image, Image, (int)(ImageWidth * ImageHeight * 4));

            if (success)
            {
                // Built without mipmaps and in linear space so the raw bytes load unchanged.
                ret = new Texture2D((int)ImageWidth, (int)ImageHeight, TextureFormat.RGBA32, false, true);
                ret.LoadRawTextureData(Image);
                ret.Apply();
                // Steam rows start at the top while Unity textures start at the bottom, so the
                // image is mirrored vertically; the unflipped texture is then no longer needed.
                Texture2D flipped = FlipTexture(ret);
                Object.Destroy(ret);
                return flipped;
            }
            else
            {
                Debug.LogFormat("Steam image is invalid 2: {0}", image);
                return null;
            }

        }
        else
        {
            Debug.LogFormat("Steam image is invalid: {0}", image);
            return null;
        }
    }

    private static Texture2D FlipTexture(Texture2D original)
    {
        // The copy uses the default texture format, not the RGBA32 of the source.
        Texture2D flipped = new Texture2D(original.width, original.height);
        int width = original.width;
        int height = original.height;
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                // Row j moves to row height-1-j; e.g. with height 32, row 0 goes to row 31.
                flipped.SetPixel(i, height - j - 1, original.GetPixel(i, j));
            }
        }
        flipped.Apply();
        return flipped;
    }
}
