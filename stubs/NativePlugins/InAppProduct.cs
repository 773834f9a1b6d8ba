// Stand-in for the store plugin's InAppProduct record: the game only declares an array of them.
public class InAppProduct
{
}
