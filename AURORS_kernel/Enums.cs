/*
 * Enums for the game and message classes. They have no explicit values, so each enum's first
 * member is 0 and an unset field of that type holds it.
 */
namespace AURORS_kernel {
    public enum GAME_PHASE_TYPE { none, waiting, war, change }

    public enum ENTITY_ON_FIELD_LOCATION_TYPE { none, camp, portal }

    public enum GAME_OPERATION_TYPE { changePhase, moveMinion, playCard, selectMinion }

    public enum WEB_SOCKET_WHEREFROM_TYPE { clientGame, BEFORE_GAME }

    public enum MATCHMAKING_OPERATION_TYPE { TRANSFORM_TO_QUEUE, START_SEARCH, FOUND_OPPONENT }

    public enum WHO_IS_TYPE { NONE, ME, ENEMY }

    public enum MESSAGE_TYPE { ERROR, SUCCESS }
}
