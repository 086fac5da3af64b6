// Namespaces that files of this part import but that hold nothing the files use.

namespace BattleMechs.Common.V1.Communication
{
}

namespace BattleMechs.Model
{
}

namespace BattleMechs.Client.Message.DataTypes
{
}

namespace BattleMechs.Client.Message.Premium
{
}
