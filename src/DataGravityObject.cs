public class DataGravityObject : DataMovingObject
{
}
