// Stand-in for Xamarin.Essentials (its platform part is not served here): the dialer prints the number it opens and keeps it in LastNumber.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static string LastNumber { get; private set; }

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }

            LastNumber = number;
            Console.WriteLine("PhoneDialer: " + number);
        }
    }
}
