/*
 * Tells whether the installer published on a web page is newer than the running program. The
 * constructor downloads the page once, with a timeout of 10000 ms (10 seconds), and keeps its
 * HTML; any failure is swallowed and leaves the HTML null. GetVersaoDoSite finds the installer
 * name in that HTML with the first regex, then finds the version inside that match with the
 * second. ValidaVersaoIgualAoDoSoftware compares this version part by part with the entry
 * assembly's version. An unreadable page or an unmatched version counts as up to date.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Linq;
using System.Reflection;

namespace Eldanex.ValidaEcomm.BLL
{
    public class Verificador
    {
        private const string FORMATO_APRESENTACAO_VERSAO = "{0}.{1}";
        private readonly string _uriInstaladorComercioEletronico;
        private readonly string _regexNomeInstalador;
        private readonly string _regexVersaoInstalador;
        /// <summary>
        /// Stays null when the download fails; later methods treat null or empty as nothing to
        /// compare.
        /// </summary>
        private string _html;
        private Regex _regexInstalador;

        public string VersaoAtual
        {
            get
            {
                // Reports the entry assembly, the same one the comparison uses.
                string versao = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
                return versao;
            }
        }

        public string VersaoSite
        {
            get
            {
                // Recomputed from the stored HTML on each read, and an empty string when nothing
                // matches.
                return this.GetVersaoDoSite();
            }
        }

        public Verificador(string uriInstaladorComercioEletronico, string regexNomeInstalador, string regexVersaoInstalador)
        {
            this._uriInstaladorComercioEletronico = uriInstaladorComercioEletronico;
            this._regexNomeInstalador = regexNomeInstalador;
            this._regexVersaoInstalador = regexVersaoInstalador;

            //busca o html da página
            try
            {
                WebRequest WRequest = WebRequest.Create(this._uriInstaladorComercioEletronico);
                //20120131-inclusão timeout para verificação de versão
                WRequest.Timeout = 10000;

                StreamReader rr = new StreamReader(WRequest.GetResponse().GetResponseStream());
                _html = rr.ReadToEnd();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Valida a versão do Software, e retorna 
        /// se o software está atualizado ou não
        /// </summary>
        public bool VersaoSoftwareIgualVersaoSite()
        {
            // Empty HTML means the page could not be read, so the software is reported as current
            // instead of asking for an update.
            if (!string.IsNullOrEmpty(_html))
            {
                string _versao = this.GetVersaoDoSite();
                if (string.IsNullOrEmpty(_versao))
                    return true;
                return ValidaVersaoIgualAoDoSoftware(_versao);
            }
            //se html vázio, não atualizar
            return true;
        }

        private string GetVersaoDoSite(bool substituirUnderscorePorPonto=true)
        {
            this._regexInstalador = new Regex(this._regexNomeInstalador);
            string versao = string.Empty;

            // A null page is matched as an empty string, so Match never receives null.
            Match mInstaler = this._regexInstalador.Match(_html ?? string.Empty);

            if (mInstaler.Success)
            {
                Match mVersao = new Regex(this._regexVersaoInstalador).Match(mInstaler.Value);
                if (mVersao.Success)
                {
                    versao = mVersao.Value.Substring(1).Replace('_','.');

                    if (versao.Count(v => v == '.') == 2)
                        versao += ".0";
                }
            }

            return versao;
        }

        private bool ValidaVersaoIgualAoDoSoftware(string versao)
        {
            Version versaoSoftware = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;


            var arr = versao.Split('.');

            if (Convert.ToInt32(arr[0]) > versaoSoftware.Major)
                return false;
            if (Convert.ToInt32(arr[1]) > versaoSoftware.Minor && Convert.ToInt32(arr[0]) >= versaoSoftware.Major)
                return false;
            if (Convert.ToInt32(arr[2]) > versaoSoftware.Build && Convert.ToInt32(arr[1]) >= versaoSoftware.Minor && Convert.ToInt32(arr[0]) >= versaoSoftware.Major)
                return false;
            if (Convert.ToInt32(arr[3]) > versaoSoftware.Revision && Convert.ToInt32(arr[2]) >= versaoSoftware.Build && Convert.ToInt32(arr[1]) >= versaoSoftware.Minor && Convert.ToInt32(arr[0]) >= versaoSoftware.Major)
                return false;

            return true;
        }

    }
}
