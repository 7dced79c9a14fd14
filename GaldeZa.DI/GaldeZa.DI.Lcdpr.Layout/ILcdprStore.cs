using GaldeZa.DI.Lcdpr.Settings;

namespace GaldeZa.DI.Lcdpr.Layout
{
    /// <summary>Os dados do LCDPR que o arquivo e os registros leem: o período com as suas linhas e a contagem das linhas escritas.</summary>
    public interface ILcdprStore
    {
        /// <summary>O período da escrituração (registro 0000), com as listas dos demais registros.</summary>
        LcdprRegistro0000 LcdprRegistro0000 { get; set; }

        /// <summary>Linhas escritas até aqui; o 9999 a escreve.</summary>
        int QuantidadeRegistros { get; set; }

        /// <summary>
        /// Fills the store; the file and the records then read it through the two properties above.
        /// </summary>
        void Load();
    }
}
