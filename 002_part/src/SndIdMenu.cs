/*
 * Each name, as text, picks the clip played from SoundListMenu.
 */
namespace GUI3D
{
	public enum SndIdMenu
	{
		SND_MENU_POP_IN
	}
}
