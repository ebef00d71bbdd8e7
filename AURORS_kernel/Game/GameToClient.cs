/*
 * Bundles a winner marker with the PlayerI view and the PlayerEnemy view; MATCHMAKING carries one
 * as firstGameToClient.
 */
using AURORS_kernel.Game.Players.PlayerEnemy_;
using AURORS_kernel.Game.Players.PlayerI_;

namespace AURORS_kernel.Game {
    public class GameToClient {
        public WHO_IS_TYPE whoIsWin;
        public PlayerI playerI;
        public PlayerEnemy playerEnemy;
    }
}
