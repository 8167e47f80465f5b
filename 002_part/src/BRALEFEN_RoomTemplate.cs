/*
 * The room a Bluetooth client has joined, as the native proxy reports it on connection. The proxy
 * reports no room details, so it carries none.
 */
public class BRALEFEN_RoomTemplate
{
}
