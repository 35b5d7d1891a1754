namespace Setup
{
   /// <summary>
   /// Status worker held by Form1's field myJob; Form1 calls none of its members.
   /// </summary>
   public class StatusThead
   {
   }
}
