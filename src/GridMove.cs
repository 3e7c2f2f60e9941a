using UnityEngine;

/// <summary>
/// Walks one tile of 1 unit at a time; on each tile it turns to a random direction whose next
/// tile is free.
/// </summary>
public class GridMove : Movement
{
    public Vector3 dirOfMovement = Vector3.down;
    [SerializeField]
    private float speed = 2f;
    private Vector3 targetPos;

    void Start()
    {
        targetPos = transform.position;
    }

    void Update()
    {
        if (transform.position == targetPos)
        {
            Vector3[] free = System.Array.FindAll(new[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right },
                dir => !Physics.Raycast(transform.position, dir, out RaycastHit hit, 1f));
            if (free.Length == 0)
            {
                return;
            }
            dirOfMovement = free[Random.Range(0, free.Length)];
            targetPos = transform.position + dirOfMovement;
        }
        transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
    }
}
