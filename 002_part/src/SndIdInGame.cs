/*
 * Each name, as text, picks the clip played from SoundListInGame.
 */
namespace GUI3D
{
	public enum SndIdInGame
	{
		SND_POP_IN
	}
}
