/*
 * Builds the Convenio 74/2017 text file for one period. The constructor adds the period's record
 * block. CreateFile derives the file name from the period, turns off the date stamp and hands off
 * to the base Arquivo.
 */
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Convenio.Convenio74_2017.Arquivo
{
    public class Convenio742017Arquivo : GaldeZa.DI.Sped.Arquivo
    {
        public Convenio742017Arquivo(IConvenio742017Store convenio742017Store) : base("", true)
        {
            AddBloco(new RegistroConvenio742017(convenio742017Store));
        }

        
        new public string CreateFile(string caminhoDoArquivo, Convenio742017Periodo linhaSelecionada)
        {
            Ext = "txt";
            string nomeDoArquivo = $"{linhaSelecionada.Uf}{linhaSelecionada.Cnpj}{linhaSelecionada.Modelo}{linhaSelecionada.Serie}{linhaSelecionada.DataInicioPeriodo.Year}{ObterMes(linhaSelecionada.DataInicioPeriodo.Month)}{linhaSelecionada.Situacao}{linhaSelecionada.Tipo}";
            AddStampDate = false;
            return base.CreateFile(caminhoDoArquivo, nomeDoArquivo);
        }

        private string ObterMes(int month)
        {
            // Month 3 becomes "03"; month 12 stays "12".
            return $"{month}".MaxLength(2).PadLeft(2, '0');
        }
    }
}
