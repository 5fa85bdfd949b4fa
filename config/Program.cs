using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace config
{
    class Program
    {
        /// <summary>
        /// The forms run one after the other. lista must close first because it stores the chosen
        /// order and position, which Update then reads. If lista closes without a choice, these
        /// stay null and 0.
        /// </summary>
        static void Main(string[] args)
        {
            Application.Run(new lista(Język())); //pokazuje formularz z wyborem panelu
            new Update(Język(), PełnaŚcieżka, IndeksWyboru); //dodaje wtyczkę do cHome (zamyka się sam)
        }
        public static string PełnaŚcieżka; //pomocnicza zmienna, przez klasę Update
        public static int IndeksWyboru; //pomocnicza zmienna, przez klasę Update

        public static bool czy_jest_poprawnie_zainstalowane(string nazwa)
        {
            RegistryKey autors = Registry.LocalMachine.OpenSubKey(@"\Security\AppInstall\Sample (apps.example) SlidingAlbums"); //klucz, w którym zarejestrowany jest program
            if (autors != null)
            {
                if (autors.ToString() == nazwa)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Prorgam nie jest poprawnie zainstalowany, lub nie pochodzi z oryginalnej paczki! Konfiguracja zostanie przerwana!");
                return false;
            }
        }
        /// <summary>
        /// Any DefaultLCID other than 1045 gives 409. Convert.ToInt16 throws OverflowException for
        /// a value above 32767.
        /// </summary>
        public static int Język()
        {
            int j;
            RegistryKey nls = Registry.LocalMachine.OpenSubKey(@"nls");
            j = Convert.ToInt16(nls.GetValue("DefaultLCID")); //zamiana tekstu na liczbę
            nls.Close();
            if (j == 1045)
            {
                return 415; //polski
            }
            else
            {
                return 409; //angielski
            }
        } //wykrywa język telefonu, i zwraca jego numer
    }
}
