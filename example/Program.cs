// The start: does the host's part (see README).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
