/*
 * Keeps the level map in memory and in the persistent save "SaveMaze": the constructor loads it
 * when the save exists, DeleteMazeData resets both, and SaveMazeData writes the current map or a
 * given one and adopts it. IsNewMaze stays true until a save exists or is written.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace WELRINOR
{
    public class MazeData
    {
        public MazeMapData mazeMapData = new MazeMapData();

        private bool isNewMaze;

        public bool IsNewMaze
        {
            get { return isNewMaze; }
        }

        public MazeData()
        {
            // Checked at construction, so creating a MazeData reads the save at once.
            isNewMaze = !Tools.ExistPersistentData("SaveMaze");
            if (!isNewMaze)
                mazeMapData = JsonConvert.DeserializeObject<MazeMapData>(Tools.LoadPersistentData("SaveMaze"));
        }

        /// <summary>
        /// 清空关卡地图数据
        /// </summary>
        public void DeleteMazeData()
        {
            mazeMapData = new MazeMapData();
            isNewMaze = true;
            Tools.DestroyPersistentData("SaveMaze");
        }

        /// <summary>
        /// 保存关卡地图数据
        /// </summary>
        /// <returns></returns>
        public void SaveMazeData(MazeMapData Maze = null)
        {
            if (Maze == null)
            {
                Tools.SavePersistentData("SaveMaze", mazeMapData);
            }
            else
            {
                Tools.SavePersistentData("SaveMaze", Maze);
                mazeMapData = Maze;
            }

            isNewMaze = false;
        }
    }
}
