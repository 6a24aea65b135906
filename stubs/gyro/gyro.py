# Stand-in for the serial gyro: a pseudo-terminal at the given path answering each "20" with its orientation, turning about the vertical axis.
import math, os, pty, sys, tty

master, slave = pty.openpty()
tty.setraw(slave)
if os.path.lexists(sys.argv[1]):
    os.remove(sys.argv[1])
os.symlink(os.ttyname(slave), sys.argv[1])
angle, asked = 0, b""
while True:
    asked += os.read(master, 64)
    while b"20" in asked:
        asked = asked.split(b"20", 1)[1]
        angle += 0.1
        os.write(master, b"%f,0,0,%f\n" % (math.sin(angle / 2), math.cos(angle / 2)))
