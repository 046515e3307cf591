// Namespaces the files import with `using` but that hold no types of their own.
namespace DS.Templates { }
namespace DS.UI { }
namespace DSEntity { }
namespace DSEnum { }
namespace DS_Chat { }
namespace DS_Collection { }
namespace DS_Data { }
namespace DS_ServerClient.ServerHaveGameData { }
namespace DS_Table { }
namespace PetSkillScript_Server { }
namespace SettingDefine { }
namespace StringTableDB { }
namespace TABLE { }
namespace TblData { }
namespace UnityCommon { }
