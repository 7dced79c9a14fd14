using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DAPI
{
    /// <summary>Data da DAPI no formato informado; vazia, o texto informado para isso (zeros se nenhum).</summary>
    public class NumericoDataDapi : Campo
    {
        private readonly string _valorVazio;

        public NumericoDataDapi(string name, bool isMandatory, string formatoData, string valorVazio = null)
        {
            Name = name;
            IsMandatory = isMandatory;
            FormatoData = formatoData;
            Length = (short)formatoData.Length;
            _valorVazio = valorVazio;
        }

        public override string ToString()
        {
            var texto = FormatarData(Value, FormatoData, false);

            return texto.Length > 0 ? texto : _valorVazio ?? new string('0', Length);
        }
    }
}
