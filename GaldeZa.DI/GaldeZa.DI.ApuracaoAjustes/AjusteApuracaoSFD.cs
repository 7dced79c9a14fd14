using Obberel.DI;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>Tabela antiga dos ajustes da apuração do SFD, que a atualização do banco (até a 3.67.8) remove.</summary>
    public class AjusteApuracaoSFD : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "AjusteApuracaoSFD";
        }

        public AjusteApuracaoSFD() : base(Definition.TableName) { }
    }
}
