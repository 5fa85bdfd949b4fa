/*
 * Provides a SOAP client for the update service, built on SoapHttpClientProtocol. The constructor
 * sets the endpoint. Each of the three operations has a blocking method plus a Begin/End pair for
 * asynchronous calls. Every call sends the same three strings, program name, version and kind, as
 * wrapped document-literal parameters and reads back one string. Updater uses only the blocking
 * CzyJestAktualizacja and PobierzAktualizacjęSlidAddon.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace update.pl.brironex.caltavel
{
    [WebServiceBinding(Name = "AktualizacjaSoap", Namespace = "http://tempuri.org/")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class Aktualizacja : SoapHttpClientProtocol
    {
        /// <summary>
        /// Url can be reassigned on an instance before any call to target a different endpoint.
        /// </summary>
        public Aktualizacja()
        {
            this.Url = "http://updates.example/Us%C5%82ugi/Aktualizacja/Aktualizacja.asmx";
        }

        /// <summary>
        /// The action and namespaces must match the server's contract. In wrapped style the
        /// parameter names become the request element names, so renaming them changes the XML that
        /// is sent.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/CzyJestAktualizacja", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public String CzyJestAktualizacja(string NazwaProgramu, string WersjaProgramu, string Rodzaj)
        {
            // Invoke finds this method's SOAP metadata by the name string, so that string must
            // match the method name exactly. A SOAP fault or network error is thrown here.
            object[] results = this.Invoke("CzyJestAktualizacja", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj });
            // results[0] is the service's return value. A null reply stays null.
            return (string)results[0];
        }

        public IAsyncResult BeginCzyJestAktualizacja(string NazwaProgramu, string WersjaProgramu, string Rodzaj, AsyncCallback callback, object asyncState)
        {
            // Returns at once. The callback runs when the reply arrives, and the result must be
            // collected with the matching End method.
            return this.BeginInvoke("CzyJestAktualizacja", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj }, callback, asyncState);
        }

        public String EndCzyJestAktualizacja(IAsyncResult asyncResult)
        {
            // Any fault or transport error from the asynchronous call is thrown here, not in
            // Begin.
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/PobierzAktualizację", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public String PobierzAktualizację(string NazwaProgramu, string WersjaProgramu, string Rodzaj)
        {
            object[] results = this.Invoke("PobierzAktualizację", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj });
            return (string)results[0];
        }

        public IAsyncResult BeginPobierzAktualizację(string NazwaProgramu, string WersjaProgramu, string Rodzaj, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("PobierzAktualizację", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj }, callback, asyncState);
        }

        public String EndPobierzAktualizację(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/PobierzAktualizacjęSlidAddon", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public String PobierzAktualizacjęSlidAddon(string NazwaProgramu, string WersjaProgramu, string Rodzaj)
        {
            // The returned string is passed by Updater to FileDownloader as the download location,
            // and an empty string means nothing is available.
            object[] results = this.Invoke("PobierzAktualizacjęSlidAddon", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj });
            return (string)results[0];
        }

        public IAsyncResult BeginPobierzAktualizacjęSlidAddon(string NazwaProgramu, string WersjaProgramu, string Rodzaj, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("PobierzAktualizacjęSlidAddon", new object[] { NazwaProgramu, WersjaProgramu, Rodzaj }, callback, asyncState);
        }

        public String EndPobierzAktualizacjęSlidAddon(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }
    }
}
