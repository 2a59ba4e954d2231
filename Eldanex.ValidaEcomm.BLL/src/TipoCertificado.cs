/*
 * Classifies an X.509 certificate into an ETipoCertificado value by reading the text of its
 * extensions. RetornaTipoCertificado formats each extension as one line of text and runs it
 * through a fixed sequence of private tests. Each test looks for one dotted identifier prefix
 * followed by a number from 1 to 100. The first test that matches sets the type, and for most
 * types the scan stops there; the result stays Indefinido when no extension matches.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Eldanex.ValidaEcomm.BLL
{
    public class TipoCertificado
    {
        public ETipoCertificado RetornaTipoCertificado(X509Certificate2 _item)
        {
            // Indefinido is returned unchanged for a certificate with no extensions, or with none
            // containing a known prefix.
            ETipoCertificado tipo = ETipoCertificado.Indefinido;
            X509ExtensionCollection oX509Ext = _item.Extensions;
            foreach (X509Extension oX509Extension in oX509Ext)
            {
                // Format(false) gives the extension's readable text on a single line; the tests
                // search that text, not the raw bytes.
                string sValue = oX509Extension.Format(false);
                // Within one extension the tests run in the order A1, A2, A3, A4, S1, S2, S3, S4,
                // T3, T4, and only the first match counts.
                if (this.CertificadoTipoA1(sValue))
                {
                    tipo = ETipoCertificado.A1; break;
                }
                else if (this.CertificadoTipoA2(sValue))
                {
                    tipo = ETipoCertificado.A2; break;
                }
                else if (this.CertificadoTipoA3(sValue))
                {
                    tipo = ETipoCertificado.A3; break;
                }
                else if (this.CertificadoTipoA4(sValue))
                {
                    tipo = ETipoCertificado.A4; break;
                }
                else if (this.CertificadoTipoS1(sValue))
                {
                    // S1 and S2 use continue instead of break, so later extensions are still
                    // examined. A later match of any type replaces S1 or S2, while a later
                    // extension that matches nothing leaves it in place.
                    tipo = ETipoCertificado.S1; continue;
                }
                else if (this.CertificadoTipoS2(sValue))
                {
                    tipo = ETipoCertificado.S2; continue;
                }
                else if (this.CertificadoTipoS3(sValue))
                {
                    tipo = ETipoCertificado.S3; break;
                }
                else if (this.CertificadoTipoS4(sValue))
                {
                    tipo = ETipoCertificado.S4; break;
                }
                else if (this.CertificadoTipoT3(sValue))
                {
                    tipo = ETipoCertificado.T3; break;
                }
                else if (this.CertificadoTipoT4(sValue))
                {
                    tipo = ETipoCertificado.T4; break;
                }
            }
            return tipo;
        }

        /// <summary>
        /// The nine other Certificado tests below work exactly like this one and differ only in
        /// their prefix string.
        /// </summary>
        private bool CertificadoTipoT3(string _extension)
        {
            string ident = "2.16.76.1.2.303.";
            bool retorno = false;

            // Contains matches substrings, so prefix plus 1 is already found inside prefix plus
            // 150. In effect, any digit from 1 to 9 right after the prefix gives true on the first
            // pass.
            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoT4(string _extension)
        {
            string ident = "2.16.76.1.2.304.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }
        
        /// <summary>
        /// A1 is tested first. Its prefix has a dot right after the final 1, so text carrying the
        /// S1 prefix, where 101 follows, does not match it: the character after that 1 is 0, not a
        /// dot.
        /// </summary>
        private bool CertificadoTipoA1(string _extension)
        {
            string ident = "2.16.76.1.2.1.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoA2(string _extension)
        {
            string ident = "2.16.76.1.2.2.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoA3(string _extension)
        {
            string ident = "2.16.76.1.2.3.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoA4(string _extension)
        {
            string ident = "2.16.76.1.2.4.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }
        /// <summary>
        /// A match for this prefix makes RetornaTipoCertificado keep scanning further extensions
        /// instead of stopping.
        /// </summary>
        private bool CertificadoTipoS1(string _extension)
        {
            string ident = "2.16.76.1.2.101.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoS2(string _extension)
        {
            string ident = "2.16.76.1.2.102.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoS3(string _extension)
        {
            string ident = "2.16.76.1.2.103.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }

        private bool CertificadoTipoS4(string _extension)
        {
            string ident = "2.16.76.1.2.104.";
            bool retorno = false;

            for (int i = 1; i <= 100; i++)
            {
                string strSearch = ident + i.ToString();
                if (_extension.Contains(strSearch))
                {
                    retorno = true;
                    break;
                }
            }
            return retorno;
        }
    }
}
