/*
 * Repository contract for assembling DESIF layouts. GetAllModulo takes a DesIfPeriodo, a user id
 * and a flag for grouping 0430 records, and returns a DesIfPeriodo. Each Load method returns the
 * list for one record type, given an id.
 */
namespace GaldeZa.DI.DES_IF.Repositorio
{
    #region Interfaces de montagem do layout DESIF

    using System.Collections.Generic;

    public interface IMovDesIfRepository
    {
        DesIfPeriodo GetAllModulo(DesIfPeriodo periodo, int usuario, bool agrupar0430);

        List<DesIfRegistro0100> LoadDesIfRegistro0100(int id);
        List<DesIfRegistro0200> LoadDesIfRegistro0200(int id);
        List<DesIfRegistro0300> LoadDesIfRegistro0300(int id);
        List<DesIfRegistro0400> LoadDesIfRegistro0400(int id);
        List<DesIfRegistro0410> LoadDesIfRegistro0410(int id);
        List<DesIfRegistro0430> LoadDesIfRegistro0430(int id);
        List<DesIfRegistro0440> LoadDesIfRegistro0440(int id);
        List<DesIfRegistro1000> LoadDesIfRegistro1000(int id);
    }
    #endregion

}
