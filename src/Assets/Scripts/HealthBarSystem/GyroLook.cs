/*
 * Reads comma-separated orientation lines from a serial port and eases this object's rotation
 * toward them. Start opens the port and sends "20". Left Alt toggles reading on and off. While
 * reading is on, gyroRead1 runs each frame: it reads one line, sets the rotation and sends "20"
 * again. Reading is off at start.
 */
using UnityEngine;
using System;

public class GyroLook : MonoBehaviour
{


    private string TMP_Text;
    public string ComPort = "COM3";
    public int Baudrate = 9600;
    public System.IO.Ports.SerialPort mySerial;
    private string recData;

    public float smooth = 2f;

    bool readState = false;

    private char[] ch = new char[14];
    private string[] datas = new string[4];

    void Start()
    {
        mySerial = new System.IO.Ports.SerialPort(ComPort, Baudrate);
        mySerial.Parity = System.IO.Ports.Parity.None;
        mySerial.StopBits = System.IO.Ports.StopBits.One;
        mySerial.DataBits = 8;
        mySerial.Handshake = System.IO.Ports.Handshake.None;
        mySerial.RtsEnable = true;
        // A ReadLine that waits longer than 100 ms throws a TimeoutException, which gyroRead1
        // catches and logs.
        mySerial.ReadTimeout = 100;
        if (!mySerial.IsOpen)
        {
            mySerial.Open();
        }


        System.Threading.Thread.Sleep(3000);
        Debug.Log("Connected");
        mySerial.Write("20");
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            readState = !readState;

            mySerial.Write("20");
        }
        gyroRead1();
    }


    void gyroRead1()
    {
        try
        {
            if (readState)
            {
                recData = mySerial.ReadLine();

                if (recData != "FIFO overflow!"){
                    datas = recData.Split(',');

                    // The first two fields are swapped: "0.1,0.2,0.3,0.9" gives x=0.2, y=0.1,
                    // z=0.3, w=0.9. Fewer than four fields or an unparsable number throws, and the
                    // rotation stays as it was.
                    Quaternion newQuat = new Quaternion(float.Parse(datas[1]), float.Parse(datas[0]), float.Parse(datas[2]), float.Parse(datas[3]));
                    transform.rotation = Quaternion.Slerp(transform.rotation, newQuat, Time.deltaTime * smooth);

                    mySerial.BaseStream.Flush();

                    // This is not reached on an exception or a "FIFO overflow!" line, so in those
                    // cases nothing is sent.
                    mySerial.Write("20");
                }
                
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Exception Message: " + ex.Message);
        }
    }

    void OnApplicationQuit()
    {

    }

}
