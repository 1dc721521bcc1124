// Stand-in for the app store's billing: no store is reached, and every purchase answers unpaid.
// Only a test's own call sets Paid.
using System;

public static class Store
{
    public static bool Paid;

    public static bool Buy(string productId)
    {
        Console.WriteLine("Store: " + productId + " asked, " + (Paid ? "paid" : "unpaid"));
        return Paid;
    }
}
