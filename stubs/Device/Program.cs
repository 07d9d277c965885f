// Stand-in: the phone (see README). Filled in by the phone's issue.
public static class Program
{
    public static void Main(string[] args) { }
}
