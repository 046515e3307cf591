// One state of the dungeon (start, move, battle, end); Dungeon enters, updates and leaves the current one.
public interface iDungeonState
{
    void Enter();
    void UpdateState();
    void Leave();
}
