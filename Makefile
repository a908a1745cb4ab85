# make test: builds the program, the stand-in of stubs/ and the tests, and runs the tests.
# make run ARGS="<key> <session id>": builds and starts the program with the stand-in loaded.
EXE = src/bin/Debug/net48/RENROZA.exe

stubs/AMI32.DLL: stubs/ami32.c
	gcc -shared -fPIC -o $@ $<

test: stubs/AMI32.DLL
	LD_LIBRARY_PATH=$(CURDIR)/stubs xvfb-run -a dotnet test tests

run: stubs/AMI32.DLL
	dotnet build src
	LD_LIBRARY_PATH=$(CURDIR)/stubs mono $(EXE) $(ARGS)

.PHONY: test run
