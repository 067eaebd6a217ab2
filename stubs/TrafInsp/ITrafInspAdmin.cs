// Stand-in for the Traffic Inspector server's interface (see README): the calls that the site's pages make.

namespace TrafInsp
{
    public interface ITrafInspAdmin
    {
        object APIGetUserState(string UserGUID);
        object APIGetAttr(APIObjectType ObjType, string GUID, object Names);
        object APIGetBillProp(APIObjectType ObjType, string GUID);
        object APIGetListXML(APIListType ListType, object Param1, object Param2, int Flags);
        object APIReadLogXML2(APILogType LogType, double DateFrom, double DateTo, string UserGUID, int Param);
        string APIGetNetStat(int Flags, string UserGUID);
        string APIIPProtoAsString(int Proto);
        object APIGetServerConfig(int Flags, object Param1, object Param2);
        void APISetUserState(string UserGUID, double Cash, int State, string AdminLogin, string Note);
    }
}
