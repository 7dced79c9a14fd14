/*
 * Offers DES-IF period import and per-register loading as a thin layer over one repository. Every
 * argument passes through unchanged and every result comes back as the repository returns it.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES_IF.Repositorio;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfImportService
    {
        /// <summary>
        /// Created with the service, so each service instance works through its own repository.
        /// </summary>
        private readonly MovimentoDesIfRepository _movimentoRepository = new MovimentoDesIfRepository();

        /// <summary>
        /// No checks are made here, so a null period or any flag value goes to the repository as
        /// is.
        /// </summary>
        public DesIfPeriodo ImportModulo(DesIfPeriodo periodo, int usuario, bool agrupar0430)
        {
            return _movimentoRepository.GetAllModulo(periodo, usuario, agrupar0430);
        }

        public List<DesIfPeriodo> GetLote(int moduloDeclaracao,string entidadeId)
        {
            return _movimentoRepository.GetLote(moduloDeclaracao,entidadeId);
        }
        /// <summary>
        /// Each Load method takes an id and returns the repository's list for that register type,
        /// with no filtering or copying here.
        /// </summary>
        public List<DesIfRegistro0100> LoadDesIfRegistro0100(int id) => _movimentoRepository.LoadDesIfRegistro0100(id);

        public List<DesIfRegistro0200> LoadDesIfRegistro0200(int id) => _movimentoRepository.LoadDesIfRegistro0200(id);

        public List<DesIfRegistro0300> LoadDesIfRegistro0300(int id) => _movimentoRepository.LoadDesIfRegistro0300(id);

        public List<DesIfRegistro0400> LoadDesIfRegistro0400(int id) => _movimentoRepository.LoadDesIfRegistro0400(id);

        public List<DesIfRegistro0410> LoadDesIfRegistro0410(int id) => _movimentoRepository.LoadDesIfRegistro0410(id);

        public List<DesIfRegistro0430> LoadDesIfRegistro0430(int id) => _movimentoRepository.LoadDesIfRegistro0430(id);

        public List<DesIfRegistro0440> LoadDesIfRegistro0440(int id) => _movimentoRepository.LoadDesIfRegistro0440(id);
        public List<DesIfRegistro1000> LoadDesIfRegistro1000(int id) => _movimentoRepository.LoadDesIfRegistro1000(id);
    }
}
