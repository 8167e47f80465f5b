// Stand-in for the TexturePacker-style frame record that TPFrameHolder takes.
public class TPFameInfo
{
}
