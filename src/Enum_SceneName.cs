/*
 * Scene numbers, which SceneLoadMgr passes to Unity as build indexes.
 */
namespace WELRINOR
{
    /// <summary>
    /// 场景编号
    /// </summary>
    public enum Enum_SceneName
    {
        Logon = 1,
        MainCity = 2,
        Maze = 3,
        Battle = 4
    }
}
