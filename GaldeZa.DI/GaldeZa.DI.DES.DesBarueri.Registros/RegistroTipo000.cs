/*
 * Writes the record of type "000", then the movement records nested under it. The constructor
 * registers the header fields and hands the child records to the base class. Append fills the IM
 * value from the repository's establishment data and writes its own line. It then passes the
 * repository's movements and the shared Contador through each child in list order.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo000 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriRepository;
        private readonly List<IRegistroMovimentoDesBarueri> _registroMovimentos;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly NumericoDes _inscDoContribuinte = new NumericoDes("InscricaoDoContribuinte", 7, true, true);
        private readonly NumericoDes _anoCompetencia = new NumericoDes("AnoCompetencia", 4, true, true);
        private readonly NumericoDes _mesCompetencia = new NumericoDes("MesCompetencia", 2, true, true);
        private readonly NumericoDes _identRemessaContrib = new NumericoDes("IdentRemessaContrib", 11, true, true);
        private readonly AlphaDes _versaDoLayOut = new AlphaDes("VersaoDoLayOut", 4, isfixed: false);
        public RegistroTipo000(IDesBarueriRepository desBarueriRepository, List<IRegistroMovimentoDesBarueri> registroMovimentos) : base("000")
        {
            _desBarueriRepository = desBarueriRepository;
            _registroMovimentos = registroMovimentos;
            AddFields();
            // The original list is kept in _registroMovimentos for Append, while ToList gives the
            // base class a new list typed as IRegistroGia.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }
        private void AddFields()
        {
            AddField(_inscDoContribuinte);
            AddField(_anoCompetencia);
            AddField(_mesCompetencia);
            AddField(_identRemessaContrib);
            AddField(_versaDoLayOut);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            // Dados
            var movimentos = _desBarueriRepository.Movimentos;
            var estabelecimento = _desBarueriRepository.Estabelecimentos;
            
            // IM passes through NoSimbols and is stored before AppendLine runs, so the header line
            // carries the value from this call's repository data.
            _inscDoContribuinte.Value = estabelecimento.IM.NoSimbols();

            AppendLine(stringBuilder);

            // Each child starts from this record's Contador and its updated value is copied back.
            // The next child, and any code reading this record afterwards, continue from where the
            // previous child stopped; dropping either assignment would restart or lose the count.
            foreach (var registro in _registroMovimentos)
            {
                registro.Contador = this.Contador;
                registro.Append(stringBuilder, movimentos);
                this.Contador = registro.Contador;
            }
        }
    }
}
